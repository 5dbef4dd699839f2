using System;

/// <summary>
/// The start: builds the scene, plays the first two seconds, then takes one command a line from
/// standard input and prints the screen after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Consola _consola = Consola.Arrancar();
		Console.WriteLine(_consola.Pantalla());

		string _linea;
		while ((_linea = Console.ReadLine()) != null)
		{
			if (_linea.Trim() == "") continue;
			Console.WriteLine("> " + _linea.Trim());
			_consola.Ejecutar(_linea);
			Console.WriteLine(_consola.Pantalla());
		}
	}
}
