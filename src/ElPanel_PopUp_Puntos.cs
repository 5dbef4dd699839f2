using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
public class ElPanel_PopUp_Puntos : ElPanel
{

	public RectTransform popupRect;
	public Text puntosText;
	public Text comboText;
	public GameObject go_panel_A;
	public GameObject go_panel_B;
	public LayoutElement layel_A;
	public LayoutElement layel_B;
	public GameObject go_image_iconos;
	public Image image_iconos;
	[Space]
	public Sprite _sprite_extra_life;
	public Sprite[] sprites_combos;

	float size_popup;


	public override void LocalRun(){

		// Inicia el popup
		size_popup = LasVariables.screen_size.x * 0.2f;

		// The popup is square, 20% of screen width on a side, e.g. 216 on a 1080-wide screen.
		popupRect.sizeDelta = new Vector2(size_popup, size_popup);
		puntosText.text = string.Empty;
		comboText.text = string.Empty;

		go_image_iconos.SetActive(false);
	}

	// ------------- Métodos Públicos

	// ----- Popups
	public void Do_PopUp_GetVida(Vector3 _pos){

		// Cancelamos el popup que tieine en cola
		CancelInvoke("Limpiar_Puntos");

		// Primero posicionamos
		// Posicionamos el popup sobre la vida
		PosicionPopUp(_pos);
		
		// Luego ponemos los textos e imagenes
		go_panel_A.SetActive(false);
		go_image_iconos.SetActive(true);

		comboText.text = string.Empty;
		puntosText.text = string.Empty;
		image_iconos.sprite = _sprite_extra_life;

		// Y luego hace la animación
		Animar_PopUp_Puntos();



	}
	public void Do_PopUp_GetPuntos(Vector3 _pos, int _cant, int _doble, int _combo, int _num_ico){

		// Cancelamos el popup que tieine en cola
		CancelInvoke("Limpiar_Puntos");

		// Primero posicionamos

		// Posicionamos el popup sobre la vida
		PosicionPopUp(_pos);
		
		// Luego ponemos los textos e imagenes
		go_panel_A.SetActive(true);

		puntosText.text = "+"+_cant;
		comboText.text = string.Empty;

		// _num_ico indexes sprites_combos, so anything other than -1 must be within its range.
		if(_num_ico != -1){ // Trofeo

			go_image_iconos.SetActive(true);
			image_iconos.sprite = sprites_combos[_num_ico];
			comboText.text = string.Empty;

			layel_A.flexibleHeight = 1f;
			layel_B.flexibleHeight = 2f;

		}else{ // Resto de cosas: 
			go_image_iconos.SetActive(false);

			layel_A.flexibleHeight = 1f;
			layel_B.flexibleHeight = 1f;

			// Combo
			if(_combo > 0){
				// Shown one higher than passed, so _combo 2 reads "COMBO x3".
				comboText.text = "COMBO x" + (_combo+1);
			}


			// Doble
			if(_doble > 0){
				// Assigned after the combo text, so a double replaces any combo label.
				comboText.text = "DOUBLE x10";
			}
			
		}

		// Y luego hace la animación
		Animar_PopUp_Puntos();

	}

	// ------ Métodos Locales
	void PosicionPopUp(Vector3 _pos){
		// Localizamos la vida y localizamos el popup de puntos
		Vector2 pos;
		Vector2 view_pos = Camera.main.WorldToScreenPoint(_pos);
		// A null camera is what this call takes for a screen-space overlay canvas.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(LasVariables.canvasRect, view_pos, null, out pos);

		// Y guardamos la posición
		pos += new Vector2(size_popup * 0.1f,-size_popup * 0.1f);
		popupRect.localPosition = pos;
	}
	void Animar_PopUp_Puntos(){

		float idur = 0.1f;
		float odur = 0.2f;
		// Both tweens start now, so the shrink ends at delay + odur, which is exactly time_combo:
		// with 1.5 it runs from 1.3 to 1.5.
		float delay = LasVariables.time_combo - odur;

		popupRect.DOKill();
		// Reset to zero so every popup grows from nothing, even one cut short by a new call.
		popupRect.sizeDelta = new Vector2(0f,0f);
		popupRect.DOSizeDelta(new Vector2(size_popup,size_popup*0.5f),idur);
		popupRect.DOSizeDelta(new Vector2(0f,0f),odur).SetDelay(delay);


	}

}
