/*
 * Loads and saves persistent progress through PlayerPrefs. Best score, best level, total broken
 * dummies and the three settings flags all live in statics. Run has to be called before the
 * settings flags are read. It seeds missing config keys from the library defaults, reads the
 * values, then reports completion through the callback.
 */
using System;
using UnityEngine;

public class MiProgreso_Classes : MonoBehaviour
{
}


[System.Serializable]
public class MiProgreso
{
    public static int best_score = 0;
    public static int best_level = 0;
    public static int suma_maniquis_rotos = 0;
    
    public Lib_Configs lib_configs;

    public void Run(String_Callback _c)
    {
        best_score = PlayerPrefs.GetInt("Best_Score", 0);
        best_level = PlayerPrefs.GetInt("Best_Level", 0);
        suma_maniquis_rotos = PlayerPrefs.GetInt("Suma_Maniquis", 0);
        foreach (Lib_Configs_Item _lp in lib_configs.lib)
        {
            if (!PlayerPrefs.HasKey("Config_" + _lp.cod))
            {
                // Only keys not stored yet are seeded, so values already saved are kept across
                // restarts.
                int _v = _lp.valor_ini == false ? 0 : 1;
                PlayerPrefs.SetInt("Config_" + _lp.cod, _v);
            }
        }

        Config_musica = PlayerPrefs.GetInt("Config_musica") != 0;
        Config_sound_fx = PlayerPrefs.GetInt("Config_sound_fx") != 0;
        Config_vibracion = PlayerPrefs.GetInt("Config_vibracion") != 0;

        _c.Invoke("ok");
    }

    public void Registrar_Record(int _s, int _l)
    {
        // Overwrites both records without comparing them to the stored values.
        best_score = _s;
        best_level = _l;

        PlayerPrefs.SetInt("Best_Score", best_score);
        PlayerPrefs.SetInt("Best_Level", _l);
    }
    public void Registrar_Maniquis()
    {
        PlayerPrefs.SetInt("Suma_Maniquis", suma_maniquis_rotos);
    }

    //configs
    #region  configs
    public static bool Config_musica;
    public static bool Config_sound_fx;
    public static bool Config_vibracion;
    #endregion

    public void ResetMiProgreso()
    {
        // Clears every PlayerPrefs key, including trophies and settings. The static fields keep
        // their values until Run is called again.
        PlayerPrefs.DeleteAll();
    }
}
