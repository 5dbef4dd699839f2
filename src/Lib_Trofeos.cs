/*
 * Tracks trophy unlocks in four inspector-filled groups and persists each one as a PlayerPrefs
 * integer keyed "Trofeo_" plus its cod. RunSistema loads the saved flags into ok_save. The check
 * methods compare current progress against each item's valor. They mark newly reached trophies as
 * saved at once and return only those, so a trophy is returned just the first time it is reached
 * unless saved data is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lib_Trofeos : MonoBehaviour
{
    public Sprite icono_bloqueado;

    [Space]
    public Lib_Trofeos_Item[] Lib_trofeos_puntos;

    [Space]
    public Lib_Trofeos_Item[] Lib_trofeos_nivel;

    [Space]
    public Lib_Trofeos_Item[] Lib_trofeos_combos;

    [Space]
    public Lib_Trofeos_Item[] Lib_trofeos_maniquis;
    
    public void RunSistema()
    {
        foreach (Lib_Trofeos_Item _lp in Lib_trofeos_puntos)
        {
            // A missing key reads as 0, so a trophy that was never saved starts locked.
            _lp.ok_save = PlayerPrefs.GetInt("Trofeo_" + _lp.cod) != 0;
        }
        foreach (Lib_Trofeos_Item _lp in Lib_trofeos_nivel)
        {
            _lp.ok_save = PlayerPrefs.GetInt("Trofeo_" + _lp.cod) != 0;
        }
        foreach(Lib_Trofeos_Item _lp in Lib_trofeos_combos)
        {
            _lp.ok_save = PlayerPrefs.GetInt("Trofeo_" + _lp.cod) != 0;
        }
        foreach(Lib_Trofeos_Item _lp in Lib_trofeos_maniquis)
        {
            _lp.ok_save = PlayerPrefs.GetInt("Trofeo_" + _lp.cod) != 0;
        }
    }

    public void Do_GameNew()
    {
    }
    /// <summary>
    /// Checks the score, combo and broken-dummy groups in that order. For example, a combo trophy
    /// with valor 10 unlocks once combo_suma is 10 or more. The level group is checked only by
    /// Check_Trofeos_Nivel.
    /// </summary>
    public List<Lib_Trofeos_Item> Check_Trofeos_Puntos(int combo_suma)
    {
        List<Lib_Trofeos_Item> _list = new List<Lib_Trofeos_Item>();
        foreach (Lib_Trofeos_Item _lp in Lib_trofeos_puntos)
        {
            if (Jugar_Root.jugador_puntos >= _lp.valor)
            {
                if(!_lp.ok_save)
                {
                    _list.Add(_lp);
                    // Setting ok_save straight away keeps a later call from returning the same
                    // trophy again.
                    PlayerPrefs.SetInt("Trofeo_" + _lp.cod, 1);
                    _lp.ok_save = true;
                }
            }
        }
        foreach(Lib_Trofeos_Item _lp in Lib_trofeos_combos)
        {
            if (combo_suma >= _lp.valor)
            {
                if(!_lp.ok_save)
                {
                    _list.Add(_lp);
                    PlayerPrefs.SetInt("Trofeo_" + _lp.cod, 1);
                    _lp.ok_save = true;
                }
            }
        }

        foreach(Lib_Trofeos_Item _lp in Lib_trofeos_maniquis)
        {
            if (MiProgreso.suma_maniquis_rotos >= _lp.valor)
            {
                if(!_lp.ok_save)
                {
                    _list.Add(_lp);
                    PlayerPrefs.SetInt("Trofeo_" + _lp.cod, 1);
                    _lp.ok_save = true;
                }
            }
        }

        return _list;
    }
    public List<Lib_Trofeos_Item> Check_Trofeos_Nivel()
    {
        List<Lib_Trofeos_Item> _list = new List<Lib_Trofeos_Item>();
        foreach (Lib_Trofeos_Item _lp in Lib_trofeos_nivel)
        {
            // This is strictly greater than, unlike the >= used by the other groups. A valor of 5
            // unlocks once jugador_nivel reaches 6.
            if (Jugar_Root.jugador_nivel > _lp.valor)
            {
                if(!_lp.ok_save)
                {
                    _list.Add(_lp);
                    PlayerPrefs.SetInt("Trofeo_" + _lp.cod, 1);
                    _lp.ok_save = true;
                }
            }
        }
        return _list;
    }
}
[System.Serializable]
public class Lib_Trofeos_Item
{
    public string cod = string.Empty;
    public string copy_esp = string.Empty;
    public string copy_eng = string.Empty;
    public int valor;
    public Sprite icono;
    public bool ok_save;
}
