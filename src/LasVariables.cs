/*
 * Holds static values shared across the game: screen size and canvas set by Jugar_Ui at start,
 * fixed timings and level cycles, trail colors with a current index, the mask boss and a game-over
 * counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class LasVariables : MonoBehaviour
{
    public static Vector2 screen_size;
    public static RectTransform canvasRect;

    public static readonly float time_intro = 1;
    public static readonly float time_trans = 0.5f;
    public static readonly float time_combo = 1.5f;

    public static readonly int ciclo_generar_moneda_vida = 3;
    public static readonly int nivel_minimo_continuar_video = 5;
    public static readonly int ciclo_ver_video_obligatorio = 2;

    public static List<Color> colores_trail = new List<Color>();
    public static int colortrail_actual = 0;

    public static Jefe_Mascara _jefe_mascara = null;

    public static int cuenta_gameovers = 0;
}
