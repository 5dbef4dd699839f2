/*
 * Controls a round of play and holds the static state that other scripts read: estado,
 * puedo_disparar, lives, points, level and the sphere-cast hits. Start loads progress, and its
 * callback shows the intro. Do_GameNew resets the round, and scoring and life events come in
 * through On_GanarPuntos, On_GanarVida and On_PerderVida. Losing the last life goes to
 * Do_GameOver, which offers one rewarded-ad continue per game from a set level. On_Level_Complete
 * raises the level before telling the player, UI and camera, which all read the new value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Analytics;

public class Jugar_Root : MonoBehaviour
{
	public Lib_Trofeos lib_trofeos;
	public MiProgreso mi_progreso;
	public Jugar_Camara _jugar_camara;
	public Jugar_Ui _jugar_ui;
	public Jose_UnityAds jose_unity_ads;

	[Space()]
	public Parent_Plataformas _parent_plataformas;
	public Jugador _jugador;
	public Transform _jugador_transform;

	public static int jugador_puntos;
	public static int jugador_vidas = 0;
	public static int jugador_nivel;

	public static Jugar_Estado estado;

	/// <summary>
	/// Cleared on new game, game over and level complete; within this class, only the ad continue
	/// sets it.
	/// </summary>
	public static bool puedo_disparar;

	public float combo_time;
	public int combo_suma;

	public bool ya_continue_partida;

	public static RaycastHit[] hits;

	public LosAudioClips _clips;
	public AudioSource _audiosource;
	public static AudioSource _audiosource_static;

	public LasParticulas _particulas;

	private void Start()
	{
		jose_unity_ads = new Jose_UnityAds(On_ShowRewardedAd_Complete);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Do_Sonido is static and plays through this copy, so it needs Start to have run first.
		_audiosource_static = _audiosource;

		mi_progreso.Run (CallBack_MiProgreso_Run);
	}

	private void Update()
	{
		if (estado != Jugar_Estado.JUGANDO)
		{
			return;
		}

		// Refreshed every frame while playing: a sphere of radius 0.5 is swept from the player
		// along this object's forward, far enough to pass the player's z distance plus 25, and the
		// results are kept in the static hits.
		hits = Physics.SphereCastAll(_jugador_transform.position, 0.5f, transform.forward, Mathf.Abs(_jugador_transform.position.z) + 25);
	}

	private void CallBack_MiProgreso_Run(string _str)
	{
		Do_Inicio ();
		Do_Sonido (_clips.intro_sound, 1f);

		lib_trofeos.RunSistema ();
	}

	public void Do_Inicio()
	{
		_jugar_ui.Do_Inicio ();
	}

	public void Do_GameNew()
	{
		estado = Jugar_Estado.JUGANDO;
		puedo_disparar = false;

		jugador_vidas = 3;
		jugador_puntos = 0;
		jugador_nivel = 1;
		_jugar_ui.Do_Game_New ();
		_parent_plataformas.Do_Game_New();
		lib_trofeos.Do_GameNew();

		ya_continue_partida = false;
	}

	public void Do_GameOver()
	{
		puedo_disparar = false;

		Dictionary<string, object> _d = new Dictionary<string, object>();
		_d.Add("level_index", jugador_nivel);
		Analytics.CustomEvent("level_fail", _d);

		estado = Jugar_Estado.GAME_OVER;

		// A continue is offered once per game, from nivel_minimo_continuar_video onward.
		if(jugador_nivel >= LasVariables.nivel_minimo_continuar_video && !ya_continue_partida)
		{
			Do_GameOver_Continuar();
		}
		else
		{
			Do_GameOver_Normal();

			// Counts normal game overs: with ciclo_ver_video_obligatorio at 3, the counter goes 1,
			// 2, 3, and the fourth game over shows an ad and resets it to 0.
			if (LasVariables.cuenta_gameovers < LasVariables.ciclo_ver_video_obligatorio)
			{
				LasVariables.cuenta_gameovers++;
			}
			else
			{
				LasVariables.cuenta_gameovers = 0;
				jose_unity_ads.ShowAd();
			}
		}
	}

	public void Do_GameOver_Normal()
	{
		if (jugador_puntos > MiProgreso.best_score)
		{
			mi_progreso.Registrar_Record(jugador_puntos, jugador_nivel);
		}

		Do_Sonido(_clips.over_sound, 1f);

		_jugar_camara.Do_GameOver();
		_parent_plataformas.Do_Game_Over();

		mi_progreso.Registrar_Maniquis();

		_jugar_ui.Do_Game_Over();
	}

	private void Do_GameOver_Continuar()
	{
		_jugar_ui.Do_Game_Over_Continuar();
	}

	public void On_ShowRewardedAd_Complete (String str)
	{
		Dictionary<string, object> _d = new Dictionary<string, object>();
		_d.Add("level_index", jugador_nivel);
		Analytics.CustomEvent("level_continue", _d);

		ya_continue_partida = true;
		jugador_vidas = 3;
		_jugar_ui.Do_Game_New();
		// Restores 3 lives and play, and ya_continue_partida blocks a second continue this game.
		estado = Jugar_Estado.JUGANDO;

		_parent_plataformas.Do_Game_Continue();
		puedo_disparar = true;
	}

	public void On_GanarVida(Vector3 _pos)
	{
		Do_Sonido(_clips.vida_sound, 0.75f);

		jugador_vidas++;
		Do_Fx("extra_life", _pos);
		_jugar_ui.Do_GetVida(_pos);

		// Restarting the combo window keeps a running combo alive.
		combo_time = Time.time;
	}

	public void On_GanarPuntos(int _cant, Vector3 _pos, int _doble, Tipo_Sonido _sonido)
	{
		if (estado != Jugar_Estado.JUGANDO)
		{
			return;
		}

		// Multipliers stack: a base of 1 at z 9 becomes 2, a double makes 20, and the third hit in
		// a combo (combo_suma 2) makes 60.
		if (_pos.z > 8f)
		{
			_cant *= 2;
		}

		if (_doble > 0)
		{
			Do_Fx("maniqui_doble", _pos);
			_cant *= 10;
		}

		// A hit within time_combo of the last scoring event or extra life extends the combo;
		// otherwise the count restarts at 0.
		if (Time.time > combo_time + LasVariables.time_combo)
		{
			Do_Fx("maniqui_hit", _pos);
			combo_suma = 0;
		}
		else
		{
			combo_suma++;
			Do_Fx("maniqui_hit", _pos);
			Do_Fx("maniqui_combo", _pos);

			_cant *= combo_suma+1;
		}

		switch (_sonido)
		{
		case Tipo_Sonido.MANIQUI_COMUN:
			if (combo_suma == 0)
			{
				Do_Sonido(_clips.hit_sound, 0.75f);
			}
			else
			{
				Do_Sonido(_clips.combo_sound, 0.5f);
			}
			break;

		case Tipo_Sonido.GONG:
			Do_Sonido(_clips.gong_sound, 0.5f);
			break;

		case Tipo_Sonido.MADERA:
			Do_Sonido(_clips.madera_sound, 0.5f);
			break;
		}

		jugador_puntos += _cant;

		int _id_combo = -1;
		// Voice lines fire at combo counts 2, 5, 8, 11, 14, 19 and 24, and _id_combo tells the UI
		// which one played; it stays -1 for other counts.
		switch (combo_suma)
		{
		case 2:
			_id_combo = UnityEngine.Random.Range (0, _clips.combo_voice.Length);
			Do_Sonido (_clips.combo_voice [_id_combo], 0.5f);
			break;

		case 5:
			_id_combo = 2;
			Do_Sonido (_clips.combo_super_voice, 0.5f);
			break;

		case 8:
			_id_combo = 3;
			Do_Sonido (_clips.combo_ultra_voice, 0.5f);
			break;

		case 11:
		case 14:
		case 19:
		case 24:
			_id_combo = 4;
			Do_Sonido (_clips.combo_monster_voice, 0.5f);
			break;
		}

		_jugar_ui.Do_GetPuntos(_pos, _cant, _doble, combo_suma, _id_combo);

		MiProgreso.suma_maniquis_rotos++;
		// Trophy checks get the chain length, which is combo_suma plus one.
		List<Lib_Trofeos_Item> _items = lib_trofeos.Check_Trofeos_Puntos (combo_suma + 1);
		if (_items.Count > 0)
		{
			foreach (Lib_Trofeos_Item i in _items)
			{
				_jugar_ui.Do_Trofeo(i);
				Do_Sonido (_clips.trofeo_sound, 1f);
			}
		}

		// Set last, so the next window is measured from this hit.
		combo_time = Time.time;
	}

	public void On_PerderVida(Vector3 _pos)
	{
		if(estado != Jugar_Estado.JUGANDO)
		{
			return;
		}

		Do_Sonido(_clips.error_sound, 0.5f);
		Do_Fx("perder", _pos);
		Do_Vibrar();

		jugador_vidas--;
		_jugar_ui.Do_PerderVida();

		// Once this reaches 0, Do_GameOver sets estado to GAME_OVER, so the early return above
		// stops any further decrement.
		if(jugador_vidas == 0)
		{
			Do_GameOver();
		}

		// The boss laughs at every lost life while it exists, including the last one.
		if(LasVariables._jefe_mascara != null)
		{
			LasVariables._jefe_mascara.Do_Animacion_Risa();
		}
	}

	public void On_Level_Complete()
	{
		puedo_disparar = false;

		Dictionary<string, object> _d = new Dictionary<string, object>();
		_d.Add("level_index", jugador_nivel);
		Analytics.CustomEvent("level_complete", _d);

		Do_Sonido(_clips.level_sound, 0.2f);
		// Raised before the calls below, which read the new level.
		jugador_nivel++;
		_jugador.On_Level_Complete();
		_jugar_ui.Actualizar_Nivel();
		_jugar_camara.On_Level_Complete();

		// -- Check trofeos
		List<Lib_Trofeos_Item> _items = lib_trofeos.Check_Trofeos_Nivel();
		if (_items.Count > 0)
		{
			foreach (Lib_Trofeos_Item i in _items)
			{
				_jugar_ui.Do_Trofeo(i);
				Do_Sonido (_clips.trofeo_sound, 1f);
			}
		}

		Do_Fx("level_complete", new Vector3(0, 0, 0));
		Do_Vibrar();
	}

	public void Do_Fx(string _id, Vector3 pos)
	{
		Vector3 _new_pos = Vector3.zero;
		switch(_id)
		{
		case "maniqui_hit":
			_particulas.fx_hit_sys.transform.position = pos;
			_particulas.fx_hit_sys.Play ();
			break;
		
		case "maniqui_combo":
			_particulas.fx_doble_sys.transform.position = pos;
			_particulas.fx_doble_sys.Play ();
			break;

		case "maniqui_doble":
			_new_pos.x = pos.x;
			_new_pos.y = 0.1f;
			_new_pos.z = pos.z;

			_particulas.fx_combo_sys.transform.position = _new_pos;
			_particulas.fx_combo_sys.Play ();
			break;

		case "extra_life":
			_new_pos.x = pos.x;
			_new_pos.y = 0.1f;
			_new_pos.z = pos.z;

			_particulas.fx_combo_sys.transform.position = _new_pos;
			_particulas.fx_combo_sys.Play();
			break;

		case "perder":
			_particulas.fx_hitfail_sys.transform.position = pos;
			_particulas.fx_hitfail_sys.Play ();
			break;

		case "level_complete":
			_particulas.fx_explo_sys.Play ();
			break;
		}
	}

	public static void Do_Sonido(AudioClip _clip, float _vol)
	{
		if (!MiProgreso.Config_sound_fx)
		{
			return;
		}

		_audiosource_static.PlayOneShot (_clip, _vol);
	}

	public void Do_Sonido_Click()
	{
		if (!MiProgreso.Config_sound_fx)
		{
			return;
		}

		_audiosource_static.PlayOneShot (_clips.click_sound, 1f);
	}

	public static void Do_Vibrar()
	{
		if (!MiProgreso.Config_vibracion)
		{
			return;
		}

		Handheld.Vibrate();
	}

	/// <summary>
	/// Runs from the component's context menu in the Unity editor.
	/// </summary>
	[ContextMenu("ResetProgreso")]
	public void ResetProgreso()
	{
		mi_progreso.ResetMiProgreso ();
	}
}

/// <summary>
/// Clip slots set in the Inspector; combo_voice is indexed at random for the combo-2 voice line.
/// </summary>
[System.Serializable]
public class LosAudioClips
{
	public AudioClip click_sound;

	[Space()]
	public AudioClip intro_sound;
	public AudioClip lanzar_sound;
	public AudioClip hit_sound;
	public AudioClip combo_sound;
	public AudioClip gong_sound;
	public AudioClip madera_sound;
	public AudioClip error_sound;
	public AudioClip vida_sound;
	public AudioClip level_sound;
	public AudioClip over_sound;
	public AudioClip[] combo_voice;
	public AudioClip combo_super_voice;
	public AudioClip combo_ultra_voice;
	public AudioClip combo_monster_voice;

	[Space()]
	public AudioClip trofeo_sound;

	[Space()]
	public AudioClip plataforma_rotar;
}

[System.Serializable]
public class LasParticulas
{
	public ParticleSystem fx_hit_sys;
	public ParticleSystem fx_combo_sys;
	public ParticleSystem fx_doble_sys;
	public ParticleSystem fx_hitfail_sys;
	public ParticleSystem fx_explo_sys;
}
