/*
 * Inspector-filled settings list; MiProgreso writes each valor_ini to PlayerPrefs under "Config_"
 * plus cod when that key is missing.
 */
using UnityEngine;

public class Lib_Configs : MonoBehaviour
{
    public Lib_Configs_Item[] lib;
}
[System.Serializable]
public class Lib_Configs_Item
{
    public string cod;
    public string copy_esp;
    public string copy_eng;
    public Sprite icono;
    public bool onoff = false;
    public bool valor_ini = false;
}
