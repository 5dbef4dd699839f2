/*
 * List row for one on/off setting: it shows the setting's saved state and passes toggle or button
 * presses to the owning settings panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ElItemLista_Config : ElItemLista {

	public ElPanel_Config panel_config;
	public string codigo_config;
	public GameObject go_toggle;
	public Image imagen_background;
	
	public override void Run(Sprite _i, string _t) {
		base.Run(_i, _t);
	}

	public void SetUp(string _cod, Sprite sprite_back) {
		codigo_config = _cod;
		// A key that was never saved reads as 0, so a new setting starts switched off.
		go_toggle.GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("Config_" + _cod) != 0;
		imagen_background.sprite = sprite_back;
	}

	public void OnToggleClick(GameObject _go) {
		panel_config.SetConfig(codigo_config,_go);
	}

	public void OnBotonClick() {
		panel_config.SetConfigByBoton(codigo_config, go_toggle);
	}

}
