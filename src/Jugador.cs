/*
 * Handles the player's throws: it keeps one projectile waiting at the player, fires it on a click
 * or touch, and spawns the next one. Start refills the shared trail-color list and picks a random
 * first weapon and color. Jugar_Root calls On_Level_Complete after raising jugador_nivel, and
 * every fifth level swaps the weapon and the color.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Jugador : MonoBehaviour
{
	public Jugar_Root _root;
	public Lib_Armas lib_armas;

	public GameObject prefab_Kunai;
	public GameObject bala_actual;

	private int arma_actual;

	private List<int> armas_ids = new List<int>();
	private List<int> colortrail_ids = new List<int> ();

	private void Start()
	{
		// The static list is emptied first, so a reloaded scene doesn't append duplicates.
		LasVariables.colores_trail.Clear ();
		LasVariables.colores_trail.Add (Color.blue);
		LasVariables.colores_trail.Add (Color.green);
		LasVariables.colores_trail.Add (Color.yellow);
		LasVariables.colores_trail.Add (Color.red);
		LasVariables.colortrail_actual = UnityEngine.Random.Range(0, LasVariables.colores_trail.Count);

		// Random.Range with ints excludes the upper bound, so this picks weapon 0, 1 or 2.
		arma_actual = UnityEngine.Random.Range(0, 3);
		Generar();
	}

	private void Update()
	{
		if (Jugar_Root.estado != Jugar_Estado.JUGANDO)
		{
			return;
		}

		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			//El jugador toca.
			if (Input.GetButtonDown("Fire1"))
			{
				Disparar();
			}
		}
		else if(Input.touchCount > 0)
		{
			// -- El jugador toca.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Disparar();
			}
		}
	}

	public void On_Level_Complete()
	{
		int _r = Jugar_Root.jugador_nivel - 1;
		// Jugar_Root raises jugador_nivel before calling this, so the swap happens on reaching
		// levels 6, 11, 16 and so on. The new weapon only appears from the next Generar, after the
		// next throw.
		if (_r % 5 == 0)
		{
			if(armas_ids.Count == 0)
			{
				// Draws without repeats until the list is empty, and a refill leaves out the
				// current id, so the same weapon never comes twice in a row.
				GenArmasIds();
			}

			arma_actual = armas_ids[UnityEngine.Random.Range(0, armas_ids.Count)];
			armas_ids.Remove (arma_actual);

			if (colortrail_ids.Count == 0)
			{
				GenColorTrailIds ();
			}

			LasVariables.colortrail_actual = colortrail_ids [UnityEngine.Random.Range (0, colortrail_ids.Count)];
			colortrail_ids.Remove (LasVariables.colortrail_actual);
		}
	}

	private void GenArmasIds()
	{
		armas_ids = new List<int>();

		for (int i = 0; i < lib_armas.armas.Length; i++)
		{
			if (i != arma_actual)
			{
				armas_ids.Add (i);
			}
		}
	}

	private void GenColorTrailIds ()
	{
		colortrail_ids = new List<int> ();

		for (int i = 0; i < LasVariables.colores_trail.Count; i++)
		{
			if (i != LasVariables.colortrail_actual)
			{
				colortrail_ids.Add (i);
			}
		}
	}

	private void Generar()
	{
		Arma_Lib_Item _item = lib_armas.armas[arma_actual];

		// Spawns 5 units behind on z and eases into place over 0.5 s.
		bala_actual = Instantiate(_item.prefab, transform.position + new Vector3(0, 0, -5), transform.rotation);
		Proyectil _proyectil = bala_actual.GetComponent<Proyectil>();
		_proyectil._root = _root;
		bala_actual.transform.DOMove(transform.position, 0.5f).SetEase(Ease.OutExpo);
	}

	private void Disparar()
	{
		if (!Jugar_Root.puedo_disparar)
		{
			return;
		}

		Jugar_Root.Do_Sonido (_root._clips.lanzar_sound, 1f);

		// Stops the approach tween so it can't keep moving the projectile once it has been fired.
		bala_actual.transform.DOKill ();

		Proyectil _proyectil = bala_actual.GetComponent<Proyectil>();
		_proyectil.Activar ();

		Generar ();
	}
}
