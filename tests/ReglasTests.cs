/*
 * Checks the rules beneath the jobs, often by calling game methods directly or by setting statics
 * such as jugador_nivel and jugador_puntos. Those methods include On_GanarPuntos, On_PerderVida,
 * Do_Game_New, Recibir_Golpe and Check_Trofeos_*. Time then passes through waits. En_Juego returns
 * a game already started with GAME_NEW, and Perder_Vidas removes the three starting lives at once.
 * Each fact begins from a fresh Juego, so saved values and statics start clean.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases together.</summary>
public class ReglasTests
{
	static Juego En_Juego()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		return _j;
	}

	static void Perder_Vidas(Juego _j)
	{
		// Three calls empty the default 3 lives; from level 5 on this opens the continue panel
		// instead of ending the game.
		for (int i = 0; i < 3; i++) _j.Root.On_PerderVida(Vector3.zero);
	}

	[Fact]
	public void Puntos_por_distancia_doble_y_combo()
	{
		Juego _j = En_Juego();
		// _ganar awards a base of 10 at depth _z with the double flag, waits 0.1 s, and returns
		// how much the score actually rose.
		Func<float, int, int> _ganar = (_z, _doble) =>
		{
			int _antes = Jugar_Root.jugador_puntos;
			_j.Root.On_GanarPuntos(10, new Vector3(0, 1, _z), _doble, Tipo_Sonido.MANIQUI_COMUN);
			_j.Ejecutar("wait 0.1");
			return Jugar_Root.jugador_puntos - _antes;
		};

		// At z 8 the base 10 stands, and at z 8.5 it becomes 20, so the distance bonus starts
		// between those two depths.
		Assert.Equal(10, _ganar(8f, 0));
		// The 1.5 s waits let each combo lapse before the next award.
		_j.Ejecutar("wait 1.5");
		Assert.Equal(20, _ganar(8.5f, 0));
		_j.Ejecutar("wait 1.5");
		// The double flag multiplies the base by 10, giving 100 for 10.
		Assert.Equal(100, _ganar(0, 1));
		Assert.Contains("DOUBLE x10", _j.Pantalla);
		_j.Ejecutar("wait 1.3");
		// Awards close together chain: the second scores x2 (20), the third x3 (30) and brings the
		// combo praise and voice.
		Assert.Equal(20, _ganar(0, 0));
		Assert.Contains("COMBO x2", _j.Pantalla);
		Assert.Equal(30, _ganar(0, 0));
		Assert.Matches(@"\(combo_(great|awesome)\)", _j.Pantalla);
		Assert.Contains("[sound] combo_voice_", _j.Salida);
		_j.Ejecutar("wait 1.5");
		// After 1.5 s without a hit the combo resets, so the award is back to 10.
		Assert.Equal(10, _ganar(0, 0));
	}

	[Fact]
	public void Continuar_solo_desde_el_nivel_5_y_una_vez_por_partida()
	{
		Juego _j = En_Juego();
		// At level 4 running out goes straight to game over, and an extra lost life leaves the
		// count at 0.
		Jugar_Root.jugador_nivel = 4;
		Perder_Vidas(_j);
		_j.Root.On_PerderVida(Vector3.zero);
		Assert.Equal(0, Jugar_Root.jugador_vidas);
		_j.Ejecutar("wait 2");
		Assert.Contains("[LAST] SCORE: 0, LEVEL: 4", _j.Pantalla);

		_j.Ejecutar("click GAME_NEW");
		Jugar_Root.jugador_nivel = 5;
		// At level 5 the continue is offered; after accepting, a second run-out in the same game
		// ends it without the panel.
		Perder_Vidas(_j);
		_j.Ejecutar("wait 1.5");
		Assert.Contains("CONTINUE?", _j.Pantalla);
		_j.Ejecutar("continue yes", "wait 1");
		Perder_Vidas(_j);
		_j.Ejecutar("wait 2");
		Assert.DoesNotContain("CONTINUE?", _j.Pantalla);
		Assert.Contains("[LAST] SCORE: 0, LEVEL: 5", _j.Pantalla);
	}

	[Fact]
	public void Rechazar_o_agotar_la_cuenta_termina_la_partida()
	{
		Juego _j = En_Juego();
		Jugar_Root.jugador_nivel = 5;
		Perder_Vidas(_j);
		// Saying no ends the game with no rewarded video played.
		_j.Ejecutar("wait 1.5", "continue no", "wait 2");
		Assert.Contains("[LAST] SCORE: 0, LEVEL: 5", _j.Pantalla);
		Assert.DoesNotContain("rewardedVideo", _j.Salida);

		_j.Ejecutar("click GAME_NEW");
		Jugar_Root.jugador_nivel = 6;
		Perder_Vidas(_j);
		// With no answer the countdown runs out: at 15.5 s the panel still shows but the state is
		// GAME_OVER, and 2 s later the last score is listed.
		_j.Ejecutar("wait 15.5");
		Assert.Contains("CONTINUE?", _j.Pantalla);
		Assert.Equal(Jugar_Estado.GAME_OVER, Jugar_Root.estado);
		_j.Ejecutar("wait 2");
		Assert.Contains("[LAST] SCORE: 0, LEVEL: 6", _j.Pantalla);
	}

	[Fact]
	public void Un_anuncio_cada_tres_fines_de_partida()
	{
		Juego _j = new Juego();
		for (int i = 1; i <= 3; i++)
		{
			_j.Ejecutar("click GAME_NEW");
			Perder_Vidas(_j);
			// Only the third game over in this launch prints the video ad.
			Assert.Equal(i == 3, _j.Salida.Contains("[ad] video"));
		}
	}

	[Fact]
	public void Cada_trofeo_una_vez_y_los_de_nivel_por_encima_de_su_valor()
	{
		Juego _j = new Juego();
		Lib_Trofeos _t = _j.Root.lib_trofeos;
		// Level 2 is not above the nivel_2 value, so nothing is granted; level 3 grants it once,
		// and a second check returns empty.
		Jugar_Root.jugador_nivel = 2;
		Assert.Empty(_t.Check_Trofeos_Nivel());
		Jugar_Root.jugador_nivel = 3;
		Assert.Equal("nivel_2", Assert.Single(_t.Check_Trofeos_Nivel()).cod);
		Assert.Empty(_t.Check_Trofeos_Nivel());

		Jugar_Root.jugador_puntos = 100;
		// At 100 points with combo 3, both trophies come back in that order; after a relaunch they
		// are read as already won and not granted again.
		Assert.Equal(new[] { "puntos_100", "combo_3" }, _t.Check_Trofeos_Puntos(3).Select(i => i.cod));
		Assert.Empty(_t.Check_Trofeos_Puntos(3));
		_j.Arrancar();
		Assert.Empty(_j.Root.lib_trofeos.Check_Trofeos_Puntos(3));
	}

	[Fact]
	public void La_plataforma_segun_el_nivel()
	{
		Juego _j = En_Juego();
		Parent_Plataformas _pp = _j.Root._parent_plataformas;
		Func<int, Plataforma> _generar = _n =>
		{
			Jugar_Root.jugador_nivel = _n;
			_pp.Do_Game_New();
			return _pp.curr_plat_scr;
		};
		// _monedas counts coin objects parented directly to the platform.
		Func<Plataforma, int> _monedas = _p => Host.Objects.Count(g => g.GetComponent<Moneda>() != null && g.transform.parent == _p.transform);

		// Multiples of 10 give the mask boss; 5 and 15 give Plataforma_Jefe1 with 10 mannequins
		// and 0 or 2 coins; 3 gives a normal platform with one coin, and 4 has none.
		Assert.IsType<Plataforma_Jefe_Mascara>(_generar(10));
		Assert.IsType<Plataforma_Jefe_Mascara>(_generar(20));
		Plataforma _cinco = _generar(5);
		Assert.IsType<Plataforma_Jefe1>(_cinco);
		Assert.Equal(10, _cinco.maniquis);
		Assert.Equal(0, _monedas(_cinco));
		Plataforma _quince = _generar(15);
		Assert.IsType<Plataforma_Jefe1>(_quince);
		Assert.Equal(2, _monedas(_quince));
		Plataforma _tres = _generar(3);
		Assert.True(_tres is Plataforma_Radial || _tres is Plataforma_Matriz);
		Assert.Equal(1, _monedas(_tres));
		Assert.Equal(0, _monedas(_generar(4)));
	}

	[Fact]
	public void Cuadricula_y_radial_crecen_con_el_nivel()
	{
		Juego _j = En_Juego();
		// Generates 60 platforms for the level because kind and size vary, keeping the largest
		// radial count and the widest matrix x offset.
		Func<int, (int radial, float matriz)> _medir = _nivel =>
		{
			int _radial = 0;
			float _matriz = 0;
			for (int i = 0; i < 60; i++)
			{
				Jugar_Root.jugador_nivel = _nivel;
				_j.Root._parent_plataformas.Do_Game_New();
				Plataforma _p = _j.Root._parent_plataformas.curr_plat_scr;
				if (_p is Plataforma_Radial) _radial = Math.Max(_radial, _p.maniquis);
				foreach (Transform _t in _p.parent_items)
				{
					if (_p is Plataforma_Matriz) _matriz = Math.Max(_matriz, Mathf.Abs(_t.localPosition.x));
				}
				Host.Frame();
			}
			return (_radial, _matriz);
		};

		var _uno = _medir(1);
		Assert.InRange(_uno.radial, 1, 4);
		Assert.InRange(_uno.matriz, 1.5f, 3f);
		var _quince = _medir(16);
		Assert.InRange(_quince.radial, 5, 19);
		Assert.Equal(6f, _quince.matriz, 2);
	}

	[Fact]
	public void Fases_del_jefe_mascara_y_su_carga_final()
	{
		Juego _j = En_Juego();
		Jugar_Root.jugador_nivel = 10;
		_j.Root._parent_plataformas.Do_Game_New();
		// The 3.5 s wait lets the boss platform settle before it is hit.
		_j.Ejecutar("wait 3.5");
		Plataforma_Jefe_Mascara _plat = (Plataforma_Jefe_Mascara)_j.Root._parent_plataformas.curr_plat_scr;
		Jefe_Mascara _jefe = _plat._jefe_mascara;

		// Points run 10 for hits 1–4, 15 for 5–9, 20 for 10–14 and 30 for the 15th; the 5th and
		// 10th hits shrink the mask to 0.75 and 0.5 within 0.6 s.
		int[] _puntos = { 10, 10, 10, 10, 15, 15, 15, 15, 15, 20, 20, 20, 20, 20, 30 };
		for (int i = 0; i < 15; i++)
		{
			_jefe.Recibir_Golpe();
			Assert.Equal(_puntos[i], _jefe.puntos);
			if (i == 4 || i == 9)
			{
				_j.Ejecutar("wait 0.6");
				Assert.Equal(i == 4 ? 0.75f : 0.5f, _jefe.transform.localScale.x, 2);
			}
		}
		_j.Ejecutar("wait 0.4");
		// After the last hit the boss moves to (0,2,8); its charge then costs one life, both boss
		// and platform are destroyed, and a new boss platform follows since the level is
		// unchanged.
		Assert.Equal(new Vector3(0, 2, 8), _jefe.transform.localPosition);

		_j.Ejecutar("wait 3.5");
		Assert.Equal(2, Jugar_Root.jugador_vidas);
		Assert.True(LasVariables._jefe_mascara == null);
		Assert.True(_plat == null);
		_j.Ejecutar("wait 1.1");
		Assert.IsType<Plataforma_Jefe_Mascara>(_j.Root._parent_plataformas.curr_plat_scr);
	}

	[Fact]
	public void La_camara_se_aleja_y_vuelve_en_5_pasos()
	{
		CalcPosPuestos _c = new CalcPosPuestos();
		// Run(5, 0, 8) makes Calc(1..9) climb from 0 to 8 in steps of 2 and come back down: 0, 2,
		// 4, 6, 8, 6, 4, 2, 0.
		_c.Run(5, 0f, 8f);
		Assert.Equal(new[] { 0f, 2f, 4f, 6f, 8f, 6f, 4f, 2f, 0f }, Enumerable.Range(1, 9).Select(n => (float)Math.Round(_c.Calc(n), 3)));
	}

	[Fact]
	public void El_record_solo_cambia_si_se_supera()
	{
		Juego _j = new Juego();
		PlayerPrefs.SetInt("Best_Score", 500);
		PlayerPrefs.SetInt("Best_Level", 7);
		_j.Arrancar();
		_j.Ejecutar("click GAME_NEW");
		// A score equal to the best, 500, replaces nothing, so Best_Level stays 7; 501 replaces
		// both, and the best level becomes the current 1.
		Jugar_Root.jugador_puntos = 500;
		Perder_Vidas(_j);
		Assert.Equal(7, PlayerPrefs.GetInt("Best_Level"));

		_j.Ejecutar("click GAME_NEW");
		Jugar_Root.jugador_puntos = 501;
		Perder_Vidas(_j);
		_j.Ejecutar("wait 2");
		Assert.Equal(501, PlayerPrefs.GetInt("Best_Score"));
		Assert.Contains("[BEST] SCORE: 501, LEVEL: 1", _j.Pantalla);
	}

	[Fact]
	public void Obstaculo_blando_clava_y_duro_rebota()
	{
		Juego _j = En_Juego();
		_j.Ejecutar("wait 1.5");
		Maniqui_Lib_Item[] _obstaculos = _j.Root._parent_plataformas.curr_plat_scr.lib_maniquis.obstaculos;
		for (int i = 0; i < 2; i++)
		{
			// The obstacle stands at z -11 in the throw line, and both kinds cost a life; the
			// first holds the kunai under its first child, and the second does not.
			GameObject _obs = UnityEngine.Object.Instantiate(_obstaculos[i].prefab, new Vector3(0, 0, -11), Quaternion.identity);
			Transform _kunai = _j.Root._jugador.bala_actual.transform;
			int _vidas = Jugar_Root.jugador_vidas;
			_j.Ejecutar("tap", "wait 0.5");
			Assert.Equal(_vidas - 1, Jugar_Root.jugador_vidas);
			Assert.Equal(i == 0, _kunai.parent == _obs.transform.GetChild(0));
			UnityEngine.Object.DestroyImmediate(_obs);
		}
	}

	[Fact]
	public void Entradas_inofensivas()
	{
		Juego _j = new Juego();
		// A tap on the menu and a click on an unknown name change nothing beyond playing the click
		// sound.
		_j.Ejecutar("tap", "click NADA");
		Assert.Contains("[sound] click_sound", _j.Salida);
		Assert.Contains("PLAY", _j.Pantalla);
		// A tap right after GAME_NEW, before shooting unlocks, throws nothing and costs no life.
		_j.Ejecutar("click GAME_NEW", "tap", "wait 2");
		Assert.DoesNotContain("lanzar_sound", _j.Salida);
		Assert.Equal(3, Jugar_Root.jugador_vidas);
	}

	[Fact]
	public void Arma_y_estela_cambian_al_llegar_al_nivel_6()
	{
		Juego _j = new Juego();
		// The trail colour is read before the game starts; the weapon change only shows on the
		// projectile loaded after the next tap.
		int _estela = LasVariables.colortrail_actual;
		_j.Empezar(6);
		string _arma = _j.Root._jugador.bala_actual.name;
		Assert.NotEqual(_estela, LasVariables.colortrail_actual);
		Assert.True(_j.Esperar(() => Jugar_Root.puedo_disparar));
		_j.Ejecutar("tap");
		Assert.NotEqual(_arma, _j.Root._jugador.bala_actual.name);
	}
}
