/*
 * Inspector-filled prefab lists for dummies, special dummies and obstacles, plus the life-coin
 * prefab that Plataforma spawns on some levels.
 */
using UnityEngine;

public class Lib_Maniquis : MonoBehaviour
{
    public Maniqui_Lib_Item[] maniquis;
    [Space]
    public Maniqui_Lib_Item[] maniquis_especiales;
    [Space]
    public Maniqui_Lib_Item[] obstaculos;

    public GameObject moneda_vida;
}
[System.Serializable]
public class Maniqui_Lib_Item
{
    public GameObject prefab;
}
