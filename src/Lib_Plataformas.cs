/*
 * Prefab pools that Parent_Plataformas picks from at random: regular platforms, bosses on every
 * fifth level and tougher bosses on every tenth.
 */
using UnityEngine;

public class Lib_Plataformas : MonoBehaviour
{
    public Plataforma_Lib_Item[] plataformas;

    [Space]
    public Plataforma_Lib_Item[] plataformas_jefes;
    
    [Space]
    public Plataforma_Lib_Item[] plataformas_jefes_bravos;
}
[System.Serializable]
public class Plataforma_Lib_Item
{
    public GameObject prefab;
}
