using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the start: turns a command into the input a player gives (touches, button
/// clicks) and reads the screen back as text.
/// </summary>
public class Consola
{
	public Escena escena;

	/// <summary>Empties the scene, builds it anew and plays the first two seconds of the launch.</summary>
	public static Consola Arrancar()
	{
		Host.Reset();
		Consola _c = new Consola();
		_c.escena = Escena.Construir();
		Host.Play(2f);
		return _c;
	}

	/// <summary>Runs one command; every command but wait then plays one frame.</summary>
	public void Ejecutar(string _linea)
	{
		string[] _p = _linea.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string _arg = _p.Length > 1 ? _p[1].Trim() : "";
		switch (_p[0])
		{
		case "wait":
			Host.Play(float.Parse(_arg, CultureInfo.InvariantCulture));
			return;
		case "tap":
			Host.Touch();
			break;
		case "click":
			escena.ui.Ui_Reaccion_Btn(_arg);
			break;
		case "continue":
			if (!Visible(escena.boton_si.transform))
			{
				Console.WriteLine("no continue panel on the screen");
				return;
			}
			escena.ui.Continuar_Boton_Handler(_arg == "yes");
			break;
		case "toggle":
		case "row":
			ElItemLista_Config _fila = Host.Objects.Select(g => g.GetComponent<ElItemLista_Config>())
				.FirstOrDefault(f => f != null && f.codigo_config == _arg && Visible(f.transform));
			if (_fila == null)
			{
				Console.WriteLine("no settings row " + _arg + " on the screen");
				return;
			}
			if (_p[0] == "row")
			{
				_fila.OnBotonClick();
				break;
			}
			Toggle _toggle = _fila.go_toggle.GetComponent<Toggle>();
			_toggle.isOn = !_toggle.isOn;
			_fila.OnToggleClick(_fila.go_toggle);
			break;
		case "reset":
			escena.root.ResetProgreso();
			break;
		default:
			Console.WriteLine("unknown command: " + _linea.Trim());
			return;
		}
		Host.Frame();
	}

	/// <summary>The texts a person would see, each list row on one line, then the throw line.</summary>
	public string Pantalla()
	{
		List<string> _lineas = new List<string> { $"--- screen at {Time.time:0.00} s ---" };
		Recorrer(escena.canvas, _lineas);
		if (Jugar_Root.estado == Jugar_Estado.JUGANDO && Jugar_Root.hits != null)
		{
			_lineas.Add("throw line: " + string.Join(", ", Jugar_Root.hits.Where(h => h.collider != null)
				.OrderBy(h => h.distance).Select(h => string.Format(CultureInfo.InvariantCulture, "{0} (x {1:0.0}, z {2:0.0})", h.collider.tag, h.collider.transform.position.x, h.collider.transform.position.z))));
		}
		return string.Join(Environment.NewLine, _lineas);
	}

	void Recorrer(Transform _t, List<string> _salida)
	{
		if (!_t.gameObject.activeSelf || Oculto(_t)) return;
		List<string> _partes = _t.GetComponent<ElItemLista>() != null ? new List<string>() : _salida;
		Text _texto = _t.GetComponent<Text>();
		if (_texto != null && _texto.text != "") _partes.Add(_texto.text);
		Image _imagen = _t.GetComponent<Image>();
		if (_imagen != null && _imagen.sprite != null) _partes.Add("(" + _imagen.sprite.name + ")");
		Toggle _toggle = _t.GetComponent<Toggle>();
		if (_toggle != null) _partes.Add(_toggle.isOn ? "[on]" : "[off]");
		foreach (Transform _hijo in _t) Recorrer(_hijo, _partes);
		if (_partes != _salida) _salida.Add("  " + string.Join(" ", _partes));
	}

	/// <summary>Turned edge-on, shrunk to nothing, or slid out past the left edge.</summary>
	static bool Oculto(Transform _t)
	{
		RectTransform _r = _t as RectTransform;
		if (_r == null) return false;
		return Mathf.Abs((_t.rotation * Vector3.forward).z) < 0.05f
			|| _r.sizeDelta.x < 1 || _r.sizeDelta.y < 1 || Mathf.Abs(_r.localScale.x) < 0.01f || Mathf.Abs(_r.localScale.y) < 0.01f
			|| _r.localPosition.x + _r.sizeDelta.x <= 0;
	}

	static bool Visible(Transform _t)
	{
		for (; _t != null; _t = _t.parent)
		{
			if (!_t.gameObject.activeSelf || Oculto(_t)) return false;
		}
		return true;
	}
}
