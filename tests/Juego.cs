using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a saved-values folder of its own, and plays it with the
/// player's commands. Statics go back to what a new process has, since a test stands for a launch.
/// </summary>
public class Juego
{
	public Consola consola;
	public StringWriter salida = new StringWriter();
	readonly string carpeta = Path.Combine(AppContext.BaseDirectory, "prefs", Guid.NewGuid().ToString("N"));

	public Juego()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", carpeta);
		Arrancar();
	}

	/// <summary>A new launch: the saved values stay, everything else starts anew.</summary>
	public void Arrancar()
	{
		Jugar_Root.estado = Jugar_Estado.INICIO;
		Jugar_Root.hits = null;
		LasVariables.cuenta_gameovers = 0;
		LasVariables._jefe_mascara = null;
		salida.GetStringBuilder().Clear();
		Console.SetOut(salida);
		consola = Consola.Arrancar();
	}

	public Jugar_Root Root => consola.escena.root;
	public string Pantalla => consola.Pantalla();
	public string Salida => salida.ToString();

	public void Ejecutar(params string[] _comandos)
	{
		foreach (string _c in _comandos) consola.Ejecutar(_c);
	}

	/// <summary>Plays frame by frame until the condition holds; false when it never does in time.</summary>
	public bool Esperar(Func<bool> _condicion, float _segundos = 30)
	{
		for (float _t = 0; _t < _segundos; _t += Host.FrameTime)
		{
			if (_condicion()) return true;
			Host.Frame();
		}
		return _condicion();
	}

	/// <summary>The nearest thing in the throw line, if any.</summary>
	public Collider Primero => Jugar_Root.hits != null && Jugar_Root.hits.Length > 0 ? Jugar_Root.hits[0].collider : null;

	/// <summary>Waits until a thing with one of the tags stands first in the throw line, centred and near, then throws at it.</summary>
	public bool Lanzar_A(params string[] _tags)
	{
		bool _ok = Esperar(() => Jugar_Root.puedo_disparar && Primero != null && Array.IndexOf(_tags, Primero.tag) >= 0
			&& Mathf.Abs(Primero.transform.position.x) < 0.3f && Primero.transform.position.z < 3f);
		if (_ok) Ejecutar("tap", "wait 0.6");
		return _ok;
	}

	/// <summary>Throws into an empty throw line until a life is lost.</summary>
	public void Fallar()
	{
		int _vidas = Jugar_Root.jugador_vidas;
		for (int i = 0; i < 20 && Jugar_Root.jugador_vidas == _vidas && Jugar_Root.estado == Jugar_Estado.JUGANDO; i++)
		{
			Esperar(() => Jugar_Root.puedo_disparar && Primero == null);
			Ejecutar("tap", "wait 0.8");
		}
	}

	/// <summary>Throws at the platform's targets until the level goes up; lives are topped up so the game goes on.</summary>
	public void Pasar_Nivel()
	{
		int _nivel = Jugar_Root.jugador_nivel;
		for (int i = 0; i < 300 && Jugar_Root.jugador_nivel == _nivel; i++)
		{
			if (Jugar_Root.jugador_vidas < 2) Jugar_Root.jugador_vidas = 3;
			Lanzar_A("MANIQUI", "JEFE_MASCARA");
		}
		Assert.True(Jugar_Root.jugador_nivel > _nivel);
	}

	/// <summary>A new game whose first platform, once cleared, leads to the given level.</summary>
	public void Empezar(int _nivel)
	{
		Ejecutar("click GAME_NEW");
		if (_nivel == 1) return;
		Jugar_Root.jugador_nivel = _nivel - 1;
		Pasar_Nivel();
		Ejecutar("wait 1.1");
	}
}
