/*
 * Switches the game's UI panels between home, play, game over, trophies and settings. At start it
 * publishes the canvas size to shared static state and runs each panel. Button presses arrive as
 * string codes that play a click sound through _root and are routed to a switch method. During
 * play, score, life, level and trophy events go to the play panel, which is cast to ElPanel_Jugar.
 * The other named panels are cast to their own subtypes in the same way.
 */
using UnityEngine;

public class Jugar_Ui : MonoBehaviour
{
    public Jugar_Root _root;

    public RectTransform canvasRect;

    public GameObject panel_popups;

    [Space]
    public ElPanel[] LosPaneles;

    [Space]
        public ElPanel _panel_inicio;
        public ElPanel _panel_jugar;
        public ElPanel _panel_trofeos;
        public ElPanel _panel_config;
        public ElPanel _panel_continuar;

    void Start()
    {
        // Kept in public statics so the canvas size and RectTransform can be read without a
        // reference to this component.
        LasVariables.screen_size = new Vector2(canvasRect.rect.width, canvasRect.rect.height);
        LasVariables.canvasRect = canvasRect;

        foreach(ElPanel _ep in LosPaneles)
        {
            _ep.Run();
        }
    }
    
    public void Do_Inicio()
    {
        _panel_inicio.Show();
        _panel_trofeos.Hide();
        _panel_config.Hide();
    }
    /// <summary>
    /// Lives, score and level are refreshed on the play panel before it is shown, so it opens with
    /// the new game's values.
    /// </summary>
    public void Do_Game_New()
    {
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Vidas();
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Puntos();
        Actualizar_Nivel();
        panel_popups.SetActive(true);
        _panel_jugar.Show();
        _panel_inicio.Hide();
        _panel_continuar.Hide();
    }
    public void Do_Game_Over()
    {
        panel_popups.SetActive(false);
        _panel_jugar.Hide();
        _panel_continuar.Hide();
        ((ElPanel_Inicio)_panel_inicio).Show_GameOver();
    }

    public void Do_Game_Over_Continuar()
    {
        _panel_continuar.Show();
    }
    /// <summary>
    /// Cancels the continue panel's countdowns first. Then a true argument asks _root's ads
    /// component for a rewarded ad, and false calls Do_GameOver_Normal on _root.
    /// </summary>
    public void Continuar_Boton_Handler(bool _b)
    {
        ((ElPanel_Continuar)_panel_continuar).CancelarCuentas();
        if(_b)
        {
            _root.jose_unity_ads.ShowRewardedAd();
        } else
        {
            _root.Do_GameOver_Normal();
        }
    }

    public void Do_Trofeos()
    {
        _panel_trofeos.Show();
        _panel_inicio.Hide();
    }
    public void Do_Config()
    {
        _panel_config.Show();
        _panel_inicio.Hide();
    }
    public void Ui_Reaccion_Btn(string btn)
    {
        _root.Do_Sonido_Click();
        // A code not listed here does nothing beyond the click sound.
        switch(btn)
        {
            case "GAME_NEW":
                _root.Do_GameNew();
                break;
            case "CONFIG":
                Do_Config();
                break;
            case "TROFEOS":
                Do_Trofeos();
                break;
            case "INICIO":
                Do_Inicio();
                break;
        }
    }
    public void Actualizar_Nivel()
    {
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Nivel();
    }
    public void Do_GetVida(Vector3 _pos)
    {
        ((ElPanel_Jugar)_panel_jugar)._panel_popup.Do_PopUp_GetVida(_pos);
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Vidas();
    }
    public void Do_PerderVida()
    {
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Vidas();
    }
    public void Do_GetPuntos(Vector3 _pos, int _cant, int _doble, int _combo, int _num_ico)
    {
        ((ElPanel_Jugar)_panel_jugar)._panel_popup.Do_PopUp_GetPuntos(_pos, _cant, _doble, _combo, _num_ico);
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Puntos();
    }
    public void Do_Trofeo(Lib_Trofeos_Item trofeo)
    {
        ((ElPanel_Jugar)_panel_jugar).DoTrofeo(trofeo);
    }
    public void Actualizar_Todo()
    {
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Nivel();
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Vidas();
        ((ElPanel_Jugar)_panel_jugar).Actualizar_Puntos();
    }
}
