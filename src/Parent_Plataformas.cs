/*
 * Manages the single active platform and reports level results to Jugar_Root. For each level it
 * picks a prefab, instantiates it below view, raises it, starts its rotation and re-enables
 * shooting. A new game resets the turn speed and replaces any existing platform. Each completed
 * level speeds up the spin slightly before the next platform is built a second later. Every
 * generation step sets curr_plat_go and curr_plat_scr together.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Parent_Plataformas : MonoBehaviour
{
    public Jugar_Root _root;
    public Lib_Plataformas lib_plataformas;
    public GameObject curr_plat_go;
    public Plataforma curr_plat_scr;

    /// <summary>
    /// Used by Rotar as velocidad_giro/12 seconds per 30-degree step, so a value of 11 gives about
    /// 0.92 s per step.
    /// </summary>
    public float velocidad_giro;


    public void Do_Game_New()
    {
        velocidad_giro = 11;
        if(curr_plat_go != null)
        {
            Destroy(curr_plat_go);
        }
        Gen_Plataforma();
    }
    /// <summary>
    /// Kills running tweens first so the rotation loop doesn't fight the drop. A killed rotation
    /// never reaches Rotar_OnComplete, so its flag is cleared here for a later continue.
    /// </summary>
    public void Do_Game_Over()
    {
        if (curr_plat_go == null) return;
        if (curr_plat_go.transform.DOKill() > 0) curr_plat_scr.rotando = false;
        curr_plat_go.transform.DOLocalMoveY(-10, 2f);
    }

    public void On_Level_Complete()
    {
        _root.On_Level_Complete();
        // Speed only drops while it is above 9. Starting from 11 in steps of 0.125, it stops at 9
        // after 16 completed levels.
        if(velocidad_giro > 9)
        {
            velocidad_giro -= 0.125f;
        }
        // Invoke calls Gen_Plataforma by name a second later. It builds nothing if the state is no
        // longer JUGANDO by then.
        Invoke("Gen_Plataforma", 1f);
    }
    public void On_Level_Perdido()
    {
        Invoke("Gen_Plataforma", 1f);
    }
    /// <summary>
    /// Raises the existing platform again, in case a game over lowered it, and resumes its
    /// rotation if it still exists; otherwise builds a new one.
    /// </summary>
    public void Do_Game_Continue()
    {
        if(curr_plat_go != null)
        {
            curr_plat_go.transform.DOLocalMoveY(0, 2f).SetEase(Ease.OutExpo);
            curr_plat_scr.Rotar();
        } else
        {
            Gen_Plataforma();
        }
    }

    private void Gen_Plataforma()
    {
        if (Jugar_Root.estado != Jugar_Estado.JUGANDO) return;
        Dictionary<string, object> _dic = new Dictionary<string, object>();
        _dic.Add("level_index", Jugar_Root.jugador_nivel);
        Analytics.CustomEvent("level_start", _dic);
        // Multiples of 10 are checked first, so level 10 gets a tougher boss and levels 5 and 15 a
        // regular boss. A jugador_nivel of 0 would also select this branch.
        if (Jugar_Root.jugador_nivel % 10 == 0) //bravo
        {
            Gen_PlataformaJefe(lib_plataformas.plataformas_jefes_bravos);
        }        
        else if (Jugar_Root.jugador_nivel % 5 == 0) //cada 5 niveles
        {
            Gen_PlataformaJefe(lib_plataformas.plataformas_jefes);
        } else
        {
            Plataforma_Lib_Item _l = lib_plataformas.plataformas[Random.Range(0, lib_plataformas.plataformas.Length)];
            GameObject _prefab = _l.prefab;
            GameObject _go = Instantiate(_prefab, Vector3.zero, _prefab.transform.rotation);

            _go.transform.parent = transform;
            _go.transform.localPosition = new Vector3(0f, -10f, 0f);

            curr_plat_go = _go;

            // With ciclo_generar_moneda_vida at 3, levels 3, 6, 9 and so on get a life coin.
            bool _gen_vida = Jugar_Root.jugador_nivel % LasVariables.ciclo_generar_moneda_vida == 0;

            Plataforma _p = _go.GetComponent<Plataforma>();
            _p._parent_plataformas = this;
            _p.Iniciar(_gen_vida);
            curr_plat_scr = _p;

            curr_plat_go.transform.DOLocalMoveY(0, 2f).SetEase(Ease.OutExpo).SetDelay(1f).OnComplete(OnCompleteSubir);
            // Both tweens wait 1 s. Shooting is enabled when the parent reaches y 0, about 1.25 s
            // after generation. The platform starts rotating only after its 2 s rise, about 3 s
            // in.
            transform.DOLocalMoveY(0, .25f).SetDelay(1f).OnComplete(Activar_Disparo);
        }
    }
    /// <summary>
    /// Same build steps as the regular branch of Gen_Plataforma, with the prefab picked at random
    /// from the given pool and no state check.
    /// </summary>
    private void Gen_PlataformaJefe(Plataforma_Lib_Item[] _lib)
    {
        Plataforma_Lib_Item _l = _lib[UnityEngine.Random.Range(0, _lib.Length)];
        GameObject _prefab = _l.prefab;
        GameObject _go = Instantiate(_prefab, Vector3.zero, _prefab.transform.rotation);

        _go.transform.parent = transform;
        _go.transform.localPosition = new Vector3(0f, -10f, 0f);
        curr_plat_go = _go;

        bool _gen_vida = Jugar_Root.jugador_nivel % LasVariables.ciclo_generar_moneda_vida == 0;
        Plataforma _p = _go.GetComponent<Plataforma>();
        _p._parent_plataformas = this;
        _p.Iniciar(_gen_vida);
        curr_plat_scr = _p;

        curr_plat_go.transform.DOLocalMoveY(0, 2f).SetEase(Ease.OutExpo).SetDelay(1f).OnComplete(OnCompleteSubir);
        transform.DOLocalMoveY(0, .25f).SetDelay(1f).OnComplete(Activar_Disparo);
    }
    private void Activar_Disparo()
    {
        Jugar_Root.puedo_disparar = true;
    }
    private void OnCompleteSubir()
    {
        curr_plat_scr.Rotar();
    }
    public void On_PerderVida(Vector3 pos)
    {
        _root.On_PerderVida(pos);
    }
}
