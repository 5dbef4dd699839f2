/*
 * Inspector-filled list of weapon prefabs, each wrapped in a serializable item.
 */
using UnityEngine;

public class Lib_Armas : MonoBehaviour
{
    public Arma_Lib_Item[] armas;
}
[System.Serializable]
public class Arma_Lib_Item
{
    public GameObject prefab;
}
