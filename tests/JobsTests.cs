/*
 * Plays the game through the Juego harness, with one fact for each player-facing job. Each fact
 * builds a fresh Juego, which has its own saved-values folder and reset statics. Some facts seed
 * PlayerPrefs and relaunch with Arrancar so the values are read. Play then runs through Ejecutar
 * commands and the helpers Lanzar_A, Fallar, Pasar_Nivel and Empezar. The facts check the rendered
 * Pantalla text, the console Salida lines for sound, analytics, ad and vibrate, and statics on
 * Jugar_Root and MiProgreso. Time passes only through waits, so each wait length sets which step
 * of an animation or timer an assertion sees.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of jobs.md, played with the player's commands on the example's scene.</summary>
public class JobsTests
{
	[Fact]
	public void Job01_Arrancar_lee_lo_guardado()
	{
		// The constructor has already launched once, so the PlayerPrefs writes below only take
		// effect through the second Arrancar, which keeps saved values and rebuilds everything
		// else.
		Juego _j = new Juego();
		PlayerPrefs.SetInt("Best_Score", 120);
		PlayerPrefs.SetInt("Best_Level", 4);
		PlayerPrefs.SetInt("Suma_Maniquis", 7);
		PlayerPrefs.SetInt("Config_vibracion", 0);
		PlayerPrefs.SetInt("Trofeo_combo_3", 1);
		_j.Arrancar();

		Assert.Contains("[BEST] SCORE: 120, LEVEL: 4", _j.Pantalla);
		Assert.Equal(7, MiProgreso.suma_maniquis_rotos);
		Assert.False(MiProgreso.Config_vibracion);
		// Config_sound_fx was never written, so this checks that a missing key reads as on.
		Assert.True(MiProgreso.Config_sound_fx);
		// Combo trophy 0 was seeded as won and points trophy 0 was not, so only the first flag is
		// set.
		Assert.True(_j.Root.lib_trofeos.Lib_trofeos_combos[0].ok_save);
		Assert.False(_j.Root.lib_trofeos.Lib_trofeos_puntos[0].ok_save);
		Assert.Contains("[sound] intro_sound", _j.Salida);
		Assert.NotNull(_j.Root._jugador.bala_actual.GetComponent<Proyectil>());
	}

	[Fact]
	public void Job02_Partida_nueva()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		Plataforma _p = _j.Root._parent_plataformas.curr_plat_scr;
		Assert.True(_p is Plataforma_Radial || _p is Plataforma_Matriz);
		Assert.True(_p.maniquis > 0);
		// Right after GAME_NEW the platform sits lowered at y -10; the waits below see it rise to
		// 0 and start turning.
		Assert.Equal(-10f, _p.transform.localPosition.y, 2);
		Assert.Contains("[analytics] level_start level_index=1", _j.Salida);

		// Shooting is still locked at 1.1 s and unlocked by 1.4 s, so the unlock falls between
		// those two times.
		_j.Ejecutar("wait 1.1");
		Assert.False(Jugar_Root.puedo_disparar);
		_j.Ejecutar("wait 0.3");
		Assert.True(Jugar_Root.puedo_disparar);
		_j.Ejecutar("wait 2");
		Assert.Equal(0f, _p.transform.localPosition.y, 2);
		Assert.True(_p.rotando);
		string _pantalla = _j.Pantalla;
		Assert.Contains("♥ 3", _pantalla);
		Assert.Contains("♣ 0", _pantalla);
		Assert.Contains("LEVEL: 1", _pantalla);
		// PLAY is the start menu's label, so its absence shows the menu has gone.
		Assert.DoesNotContain("PLAY", _pantalla);
	}

	[Fact]
	public void Job03_Acertar_a_un_maniqui()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		// Lanzar_A returns false when no MANIQUI came centred into the throw line within its wait,
		// so this also checks that a target shows up.
		Assert.True(_j.Lanzar_A("MANIQUI"));

		int _puntos = Jugar_Root.jugador_puntos;
		// At least 10 rather than exactly, since a hit can score more by distance, as the rules
		// tests show.
		Assert.True(_puntos >= 10);
		Assert.Equal(1, MiProgreso.suma_maniquis_rotos);
		// The floating +points text shows at once, while the ♣ total only catches up after a
		// further 0.3 s.
		Assert.Contains("+" + _puntos, _j.Pantalla);
		_j.Ejecutar("wait 0.3");
		Assert.Contains("♣ " + _puntos, _j.Pantalla);
		Assert.Matches(@"\[sound\] (hit|gong)_sound", _j.Salida);
	}

	[Fact]
	public void Job04_Fallar_cuesta_una_vida()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		// Fallar throws into an empty throw line until one of the starting 3 lives goes.
		_j.Fallar();

		Assert.Equal(2, Jugar_Root.jugador_vidas);
		Assert.Contains("♥ 2", _j.Pantalla);
		Assert.Contains("[sound] error_sound", _j.Salida);
		Assert.Contains("[vibrate]", _j.Salida);
	}

	[Fact]
	public void Job05_La_moneda_da_una_vida()
	{
		Juego _j = new Juego();
		// Empezar(3) clears level 2 so level 3's platform is in play; the rules tests expect one
		// coin on it.
		_j.Empezar(3);
		int _vidas = 0;
		// Up to five throws at MONEDA, stopping once vida_sound is printed; _vidas holds the lives
		// from just before the last throw, so the checks compare against the count before the coin
		// hit.
		for (int i = 0; i < 5 && !_j.Salida.Contains("vida_sound"); i++)
		{
			_vidas = Jugar_Root.jugador_vidas;
			_j.Lanzar_A("MONEDA");
		}

		Assert.Equal(_vidas + 1, Jugar_Root.jugador_vidas);
		Assert.Contains("♥ " + (_vidas + 1), _j.Pantalla);
		Assert.Contains("(extra_life)", _j.Pantalla);
		Assert.Contains("[sound] vida_sound", _j.Salida);
	}

	[Fact]
	public void Job06_Pasar_de_nivel()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		// The old platform and camera position are kept for after the pass; Unity's overloaded ==
		// makes the destroyed platform compare equal to null 1.1 s later.
		GameObject _vieja = _j.Root._parent_plataformas.curr_plat_go;
		Vector3 _camara = _j.Root._jugar_camara.transform.position;
		_j.Pasar_Nivel();

		Assert.Equal(2, Jugar_Root.jugador_nivel);
		Assert.Contains("LEVEL: 2", _j.Pantalla);
		Assert.Contains("[analytics] level_complete level_index=1", _j.Salida);
		Assert.Equal(10.875f, _j.Root._parent_plataformas.velocidad_giro);
		Assert.NotEqual(_camara, _j.Root._jugar_camara.transform.position);
		_j.Ejecutar("wait 1.1");
		Assert.True(_vieja == null);
		Assert.True(_j.Root._parent_plataformas.curr_plat_go != null);
		Assert.Contains("[analytics] level_start level_index=2", _j.Salida);
	}

	[Fact]
	public void Job07_Vencer_al_jefe_mascara()
	{
		Juego _j = new Juego();
		// Empezar(10) sets level 9 and clears it, landing on level 10, which must be the mask boss
		// platform.
		_j.Empezar(10);
		Assert.IsType<Plataforma_Jefe_Mascara>(_j.Root._parent_plataformas.curr_plat_scr);
		int _puntos = Jugar_Root.jugador_puntos;
		Assert.True(_j.Lanzar_A("JEFE_MASCARA"));
		Assert.Contains("[sound] jefe_golpe", _j.Salida);
		Assert.True(Jugar_Root.jugador_puntos >= _puntos + 10);

		// Pasar_Nivel aims at both MANIQUI and JEFE_MASCARA, so it can also clear a boss level.
		_j.Pasar_Nivel();
		Assert.Equal(11, Jugar_Root.jugador_nivel);
		Assert.Contains("[analytics] level_complete level_index=10", _j.Salida);
	}

	[Fact]
	public void Job08_Ganar_trofeos_jugando()
	{
		Juego _j = new Juego();
		// Nine seeded mannequins mean one more break during play reaches the ten-mannequin trophy.
		PlayerPrefs.SetInt("Suma_Maniquis", 9);
		_j.Arrancar();
		_j.Empezar(3);

		// Takes the cod of the last trophy reported to analytics, then checks that its English
		// copy is on screen.
		string _ultimo = Regex.Matches(_j.Salida, @"item=(\w+)").Last().Groups[1].Value;
		Lib_Trofeos _lib = _j.Root.lib_trofeos;
		Assert.Contains(_lib.Lib_trofeos_puntos.Concat(_lib.Lib_trofeos_nivel).Concat(_lib.Lib_trofeos_combos).Concat(_lib.Lib_trofeos_maniquis).First(t => t.cod == _ultimo).copy_eng, _j.Pantalla);
		// Splitting on each text gives one more piece than matches, so equal lengths mean every
		// ganar_trofeo event came with one trophy sound.
		Assert.Equal(_j.Salida.Split("ganar_trofeo").Length, _j.Salida.Split("[sound] trofeo_sound").Length);
		Assert.Matches(@"\[analytics\] ganar_trofeo level_index=\d+, item=maniquis_10", _j.Salida);
		// The level-2 trophy is reported at level_index 3, since level trophies fire only above
		// their value.
		Assert.Contains("[analytics] ganar_trofeo level_index=3, item=nivel_2", _j.Salida);
		Assert.Equal(1, PlayerPrefs.GetInt("Trofeo_maniquis_10"));
		Assert.Equal(1, PlayerPrefs.GetInt("Trofeo_nivel_2"));
	}

	[Fact]
	public void Job09_Fin_de_partida()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW");
		// One hit first, so the score is above zero and must replace the empty best score of a
		// fresh folder.
		Assert.True(_j.Lanzar_A("MANIQUI"));
		while (Jugar_Root.estado == Jugar_Estado.JUGANDO) _j.Fallar();
		// The transform is taken before the wait, so the check can see the platform lowered back
		// to y -10 after game over.
		Transform _plataforma = _j.Root._parent_plataformas.curr_plat_go.transform;
		_j.Ejecutar("wait 2.1");

		int _puntos = Jugar_Root.jugador_puntos;
		Assert.Contains($"[LAST] SCORE: {_puntos}, LEVEL: {Jugar_Root.jugador_nivel}", _j.Pantalla);
		// LAST and BEST match because the new saved-values folder starts with no record.
		Assert.Contains($"[BEST] SCORE: {_puntos}, LEVEL: {Jugar_Root.jugador_nivel}", _j.Pantalla);
		Assert.Equal(_puntos, PlayerPrefs.GetInt("Best_Score"));
		Assert.Equal(MiProgreso.suma_maniquis_rotos, PlayerPrefs.GetInt("Suma_Maniquis"));
		Assert.Equal(-10f, _plataforma.localPosition.y, 2);
		Assert.Contains("[sound] over_sound", _j.Salida);
	}

	[Fact]
	public void Job10_Continuar_con_un_anuncio()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click GAME_NEW", "wait 2");
		// Level 5 is the lowest level that offers a continue, so running out of lives opens the
		// CONTINUE? panel rather than ending the game.
		Jugar_Root.jugador_nivel = 5;
		while (Jugar_Root.estado == Jugar_Estado.JUGANDO) _j.Fallar();
		GameObject _plataforma = _j.Root._parent_plataformas.curr_plat_go;
		_j.Ejecutar("wait 1.7");
		Assert.Contains("CONTINUE?", _j.Pantalla);
		Assert.Contains("14", _j.Pantalla);

		_j.Ejecutar("continue yes", "wait 1");
		Assert.Contains("[ad] rewardedVideo", _j.Salida);
		Assert.Equal(Jugar_Estado.JUGANDO, Jugar_Root.estado);
		Assert.Contains("♥ 3", _j.Pantalla);
		Assert.DoesNotContain("CONTINUE?", _j.Pantalla);
		// Continuing keeps the same platform object and gives 3 lives back.
		Assert.True(_plataforma == _j.Root._parent_plataformas.curr_plat_go);
		Assert.True(_j.Lanzar_A("MANIQUI"));

		// Yes tapped just after no, while the panel still shows: the lowered platform rises and turns again.
		while (Jugar_Root.estado == Jugar_Estado.JUGANDO) _j.Fallar();
		// The continue was already used in that game, so this run-out ends it; a new game then
		// sets up the no-then-yes case.
		_j.Ejecutar("wait 2", "click GAME_NEW", "wait 2");
		Jugar_Root.jugador_nivel = 5;
		while (Jugar_Root.estado == Jugar_Estado.JUGANDO) _j.Fallar();
		_j.Ejecutar("wait 1.7", "continue no", "continue yes");
		Assert.True(_j.Lanzar_A("MANIQUI"));
	}

	[Fact]
	public void Job11_Pantalla_de_trofeos()
	{
		Juego _j = new Juego();
		PlayerPrefs.SetInt("Suma_Maniquis", 9);
		_j.Arrancar();
		// The 1.5 s wait lets the screen change finish before the screen is read.
		_j.Ejecutar("click TROFEOS", "wait 1.5");
		string _pantalla = _j.Pantalla;
		// With 9 mannequins no trophy is won yet, so all four rows show the locked icon in list
		// order.
		Assert.Matches(@"\(trofeo_bloqueado\) SCORE 100 POINTS\s+\(trofeo_bloqueado\) CLEAR LEVEL 2\s+\(trofeo_bloqueado\) COMBO OF 3\s+\(trofeo_bloqueado\) BREAK 10 MANNEQUINS", _pantalla);

		_j.Ejecutar("click INICIO", "wait 1.5", "click GAME_NEW");
		// This hit brings the total to 10, so after the game ends the trophy screen shows that
		// trophy unlocked.
		Assert.True(_j.Lanzar_A("MANIQUI"));
		while (Jugar_Root.estado == Jugar_Estado.JUGANDO) _j.Fallar();
		_j.Ejecutar("wait 2", "click TROFEOS", "wait 1.5");
		Assert.Contains("(trofeo_maniquis_10) BREAK 10 MANNEQUINS", _j.Pantalla);
	}

	[Fact]
	public void Job12_Ajustes_guardados()
	{
		Juego _j = new Juego();
		_j.Ejecutar("click CONFIG", "wait 1.5");
		Assert.Matches(@"MUSIC \[on\]\s+.*SOUND FX \[on\]\s+.*VIBRATION \[on\]", _j.Pantalla);
		// The toggle and row commands are two ways to flip a setting, and both turn their option
		// off here.
		_j.Ejecutar("toggle sound_fx", "row vibracion");
		Assert.Contains("SOUND FX [off]", _j.Pantalla);
		Assert.Contains("VIBRATION [off]", _j.Pantalla);

		// The relaunch shows that both settings were saved.
		_j.Arrancar();
		_j.Ejecutar("click CONFIG", "wait 1.5");
		Assert.Matches(@"MUSIC \[on\]\s+.*SOUND FX \[off\]\s+.*VIBRATION \[off\]", _j.Pantalla);
		_j.Ejecutar("click INICIO", "wait 1.5", "click GAME_NEW");
		_j.Fallar();
		Assert.Equal(2, Jugar_Root.jugador_vidas);
		// Losing a life prints error_sound and vibrate when they are on (Job04); with both off,
		// neither line appears.
		Assert.DoesNotContain("[sound]", _j.Salida);
		Assert.DoesNotContain("[vibrate]", _j.Salida);
	}

	[Fact]
	public void Job13_Borrar_el_progreso()
	{
		Juego _j = new Juego();
		PlayerPrefs.SetInt("Best_Score", 50);
		PlayerPrefs.SetInt("Config_sound_fx", 0);
		_j.Arrancar();
		Assert.Contains("[BEST] SCORE: 50", _j.Pantalla);
		// reset wipes saved values, so the next launch reads defaults: best 0 at level 0, and
		// sound FX back on, so the intro sound plays.
		_j.Ejecutar("reset");

		_j.Arrancar();
		Assert.Contains("[BEST] SCORE: 0, LEVEL: 0", _j.Pantalla);
		Assert.True(MiProgreso.Config_sound_fx);
		Assert.Contains("[sound] intro_sound", _j.Salida);
	}
}
