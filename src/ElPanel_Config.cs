/*
 * Builds and animates the settings screen. LocalRun lays out three animated bands and has to run
 * before Show. Show brings the panel to the front, fills the list once from the config library and
 * flips the bands in one after another. Each row calls back into SetConfig or SetConfigByBoton.
 * Both store the toggle state as 0 or 1 under a "Config_" key and copy the three known settings
 * into MiProgreso.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ElPanel_Config : ElPanel {
	public Jugar_Root _root;
	public Lib_Configs lib_configs;
	public Transform contenedor_lista;
	public GameObject prefab_btn;

	[Space]
	public UiItemAnimacion anim_panel_titulo;
	public UiItemAnimacion anim_panel_botones;
	public UiItemAnimacion anim_panel_back;
	public Image imagen_fondo;

	/// <summary>
	/// Set after the first build so that later calls to Show reuse the existing rows; suma_botones
	/// counts the rows created and gives each new row its sibling index.
	/// </summary>
	bool preparado;
	int suma_botones;

	public override void LocalRun() {
		// Splits the screen height into a 15% title band, a 70% list band and a 15% back band; a
		// height of 1000 gives bands at y 0, -150 and -850 with heights 150, 700 and 150.
		float _h = LasVariables.screen_size.y;
		float back_h = _h * 0.15f;
		float list_h = _h - (back_h * 2);
		anim_panel_titulo.Run( new Vector2( 0,0), new Vector2( LasVariables.screen_size.x, back_h) );
		anim_panel_botones.Run(new Vector2( 0,-back_h), new Vector2( LasVariables.screen_size.x, list_h)  );
		anim_panel_back.Run(new Vector2(0,-_h + back_h), new Vector2( LasVariables.screen_size.x, back_h));
		// A duration of 0 hides the background at once; Show fades it back in.
		imagen_fondo.DOFade(0,0);
	}

	public override void Show() {
		// The last sibling draws above the other panels under the same parent.
		transform.SetSiblingIndex(transform.parent.childCount -1);
		Preparar();
		gameObject.SetActive(true);
		anim_panel_titulo.Show(0);
		anim_panel_botones.Show(0.1f);
		anim_panel_back.Show(0.2f);
		imagen_fondo.DOFade(1,0.5f);
	}

	public override void Hide() {
		// Moving to the first sibling sends the panel behind the others, but it stays active.
		transform.SetSiblingIndex(0);
		anim_panel_titulo.Hide(0);
		anim_panel_botones.Hide(0);
		anim_panel_back.Hide(0);
		imagen_fondo.DOFade(0,0.5f);
	}

	void Preparar() {
		if(preparado) return;

		BorrarChilds(contenedor_lista);
		foreach(Lib_Configs_Item item in lib_configs.lib) {
			GameObject new_item = Instantiate(prefab_btn, contenedor_lista);
			new_item.transform.SetSiblingIndex(suma_botones);
			ElItemLista_Config elItemLista = new_item.GetComponent<ElItemLista_Config>();
			elItemLista.Run(null ,item.copy_eng);
			elItemLista.panel_config = this;
			elItemLista.SetUp(item.cod, item.icono);
			suma_botones++;
		}

		preparado = true;
	}
	void BorrarChilds(Transform parent) {
        while(parent.childCount > 0) {
            Transform child = parent.GetChild(0);
            // DestroyImmediate is needed here: Destroy waits until the end of the frame, so
            // childCount would never drop and this loop would not end.
            DestroyImmediate(child.gameObject);
        }
    }

	public void SetConfig(string cod, GameObject go) {
		// Reads the state the Toggle has already switched to and stores it; codes outside the
		// switch are only saved.
		int new_int = go.GetComponent<Toggle>().isOn == false ? 0 : 1;
		PlayerPrefs.SetInt("Config_" + cod, new_int);

		switch(cod) {
			case "musica":
				MiProgreso.Config_musica = go.GetComponent<Toggle>().isOn;
				break;
			case "sound_fx":
				MiProgreso.Config_sound_fx = go.GetComponent<Toggle>().isOn;
				break;
			case "vibracion":
				MiProgreso.Config_vibracion = go.GetComponent<Toggle>().isOn;
				break;
		}

		_root.Do_Sonido_Click();
	}

	public void SetConfigByBoton(string cod, GameObject go) {
		// Saves the inverted state and then flips the Toggle, so the stored value and the Toggle
		// agree afterwards.
		int new_int = go.GetComponent<Toggle>().isOn == false ? 1 : 0;
		PlayerPrefs.SetInt("Config_" + cod, new_int);
		go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;

		switch(cod) {
			case "musica":
				MiProgreso.Config_musica = go.GetComponent<Toggle>().isOn;
				break;
			case "sound_fx":
				MiProgreso.Config_sound_fx = go.GetComponent<Toggle>().isOn;
				break;
			case "vibracion":
				MiProgreso.Config_vibracion = go.GetComponent<Toggle>().isOn;
				break;
		}

		_root.Do_Sonido_Click();
	}
}
