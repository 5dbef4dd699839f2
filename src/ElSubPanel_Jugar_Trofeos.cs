using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
#if UNITY_5_3 || UNITY_5_4_OR_NEWER
using UnityEngine.Analytics; 
#endif


public class ElSubPanel_Jugar_Trofeos : ElSubPanel
{

	public TrofeoGrafico[] trofeos_graficos;

	public int trofeo_grafico_actual;

	public int suma_trofeos;

	public override void LocalRun(){

		float h = LasVariables.screen_size.y * 0.125f ;

		// Iniciamos
		for(int i = 0; i < trofeos_graficos.Length; i++){

			TrofeoGrafico tro = trofeos_graficos[i];
			tro.Run(new Vector2(LasVariables.screen_size.x*0.5f,h),new Vector2(0f,0f),On_Complete_Trofeo);

		}
	}

	public void Do_Trofeo(Lib_Trofeos_Item trofeo){

		// Analytics ganar_trofeo
		Dictionary<string, object> pairs = new Dictionary<string, object>();
		pairs.Add("level_index", Jugar_Root.jugador_nivel);
		pairs.Add("item", trofeo.cod);
#if UNITY_5_3 || UNITY_5_4_OR_NEWER
		Analytics.CustomEvent("ganar_trofeo", pairs);
#endif

		for(int i = 0; i < trofeos_graficos.Length; i++){
			
			TrofeoGrafico tro = trofeos_graficos[i];

			if(i == trofeo_grafico_actual){
				tro.Show(trofeo);
			}else{
				tro.Refresh();
			}
			
		}

		suma_trofeos ++;

		// Cambiamos el actual
		if(trofeo_grafico_actual < trofeos_graficos.Length-1){
			trofeo_grafico_actual ++;
		}else{
			trofeo_grafico_actual = 0;
		}

	}

	public void On_Complete_Trofeo(string _c){
		suma_trofeos --;
	}
}

[System.Serializable]
public class TrofeoGrafico{

	public RectTransform _RectTransform;
	public Image _img;
	public Text _text;

	Vector2 size;
	Vector2 pos;
	Vector2 pos_ini;

	bool animando;
	bool saliendo;
	int suma;

	String_Callback _callback;

	public void Run(Vector2 _s, Vector2 _p, String_Callback _c = null){
		_callback = _c;
		size = _s;
		pos = _p;
		pos_ini = new Vector2(-size.x,pos.y);

		_RectTransform.sizeDelta = size;
		_RectTransform.localPosition = pos_ini;

		// Limpia el texto
		_text.text = string.Empty;

	}
	public void Show(Lib_Trofeos_Item trofeo){

		if(animando && _callback != null)
			_callback("ok");

		saliendo = false;
		suma = 0;
		_RectTransform.DOKill();
		_RectTransform.localPosition = pos_ini;
		_text.text = trofeo.copy_eng;
		_img.sprite = trofeo.icono;
		_RectTransform.DOLocalMove(pos,0.25f).OnComplete(On_Complete_Entrando);
		animando = true;
	}
	void On_Complete_Entrando(){
		_RectTransform.DOKill();
		_RectTransform.DOLocalMove(pos_ini+new Vector2(0f,-(suma*size.y)),0.5f).SetDelay(5f).OnStart(On_Start_Saliendo).OnComplete(On_Complete_Anim);
	}
	void On_Start_Saliendo(){
		saliendo = true;
	}
	void On_Complete_Anim(){

		if(!animando)
			return;

		if(_callback != null){
			_callback("ok");
		}

		saliendo = false;
		animando = false;
	}

	public void Refresh(){

		if(!animando)
			return;

		if(saliendo)
			return;

		suma ++;

		_RectTransform.DOKill();
		_RectTransform.DOLocalMove(pos+new Vector2(0f,-(suma*size.y)),0.25f).OnComplete(On_Complete_Entrando);
	}
}
