/*
 * Boss platform variant. Starting rotation runs the mask boss once instead of turning, guarded by
 * the same rotando flag. Level completion or loss notifies the parent and destroys the platform at
 * once, and no life coin is placed.
 */
using UnityEngine;

public class Plataforma_Jefe_Mascara : Plataforma
{
    [Space]
    public Jefe_Mascara _jefe_mascara;

    public override void Rotar()
    {
        if (rotando) return;

        rotando = true;

        Debug.Log("@Rotar " + name);
        _jefe_mascara.Run();
    }
    public override void Do_LevelComplete()
    {
        _parent_plataformas.On_Level_Complete();
        Destroy(gameObject);
    }
    public override void Do_Level_Perdido()
    {
        _parent_plataformas.On_Level_Perdido();
        Destroy(gameObject);
    }
    public override void SetUp_MonedaVida()
    {
    }

}
