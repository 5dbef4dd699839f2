/*
 * Drives the in-game HUD. LocalRun sizes the score bar and sets up the popup and trophy subpanels.
 * The Actualizar methods refresh the lives, level and points text and pulse each entry's
 * LayoutElement. Points count up through a DOTween getter and setter. Trophies are forwarded to
 * the trophy subpanel, which must be an ElSubPanel_Jugar_Trofeos for the cast to hold.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
public class ElPanel_Jugar : ElPanel
{

	public RectTransform _score_rectTransform;

	[Space]
	public Text _text_vidas;
	public Text _text_puntos;
	public Text _text_nivel;
	public LayoutElement layel_vidas;
	public LayoutElement layel_nivel;
	public LayoutElement layel_puntos;

	int puntos_local;

	[Space]
	public ElPanel_PopUp_Puntos _panel_popup;

	public ElSubPanel _panel_trofeos;


	// ------ Métodos publicos
	public override void LocalRun(){

		gameObject.SetActive(false);

		// The bar is a tenth of the screen height across the full width, e.g. 1920 high gives 192.
		float h_score = LasVariables.screen_size.y * 0.1f;
		_score_rectTransform.sizeDelta = new Vector2(LasVariables.screen_size.x, h_score);

		_panel_popup.LocalRun();

		_panel_trofeos.LocalRun();
	}
	public override void Show(){
		gameObject.SetActive(true);

		// Resets the displayed count so the next points update counts up from zero.
		puntos_local = 0;
	}
	public override void Hide(){
		gameObject.SetActive(false);
	}

	public void Actualizar_Vidas(){
		// Actualiza vidas
		_text_vidas.text = "♥ " + Jugar_Root.jugador_vidas;

		// Luego hace el popup y la animación de icono
		layel_vidas.DOKill();
		// Flexible height grows to 10 over 0.25 s, then the delayed tween settles at (3,1); DOKill
		// first stops an earlier pulse from overlapping.
		layel_vidas.DOFlexibleSize(new Vector2(0f,10f),0.25f);
		layel_vidas.DOFlexibleSize(new Vector2(3f,1f),0.25f).SetDelay(0.25f);
	}
	public void Actualizar_Nivel(){
		_text_nivel.text = "LEVEL: " + Jugar_Root.jugador_nivel;

		layel_nivel.DOFlexibleSize(new Vector2(0f,10f),0.5f);
		layel_nivel.DOFlexibleSize(new Vector2(0f,1f),0.5f).SetDelay(0.5f);
	}
	/// <summary>
	/// Tweens puntos_local from its current value to Jugar_Root.jugador_puntos over 0.5 s, so the
	/// label counts up, e.g. 0 to 50.
	/// </summary>
	public void Actualizar_Puntos(){

		// Animamos
		DOTween.To(Getter_Puntos,Setter_Puntos,Jugar_Root.jugador_puntos,0.5f);

		// Luego hace el popup y la animación de icono
		layel_puntos.DOKill();
		layel_puntos.DOFlexibleSize(new Vector2(0f,10f),0.25f);
		layel_puntos.DOFlexibleSize(new Vector2(0f,1f),0.25f).SetDelay(0.25f);
	}

	public void DoTrofeo(Lib_Trofeos_Item trofeo){
		((ElSubPanel_Jugar_Trofeos)_panel_trofeos).Do_Trofeo(trofeo);
	}

	// ------ Métodos locales
	int Getter_Puntos(){
		return puntos_local;
	}
	/// <summary>
	/// Runs on each tween step and writes both the backing value and the label.
	/// </summary>
	void Setter_Puntos(int numi){
		puntos_local = numi;
		_text_puntos.text = "♣ " + puntos_local;
	}



}
