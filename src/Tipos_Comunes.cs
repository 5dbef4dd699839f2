using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;

#if UNITY_5_3 || UNITY_5_4_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public delegate void String_Callback(string res);

public enum Tipo_Sonido
{
    MANIQUI_COMUN,
    GONG,
    MADERA
}
