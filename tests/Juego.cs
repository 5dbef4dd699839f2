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
	readonly string carpeta = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N"));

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
}
