/*
 * Runs a boss that patrols from side to side. As hits bring vida down, it shrinks, widens its
 * patrol and speeds up, then charges. Start registers it in LasVariables._jefe_mascara. Run starts
 * Rutina_1, which calls itself again when each leg completes, so a changed range or speed applies
 * from the next leg. Each Recibir_Golpe moves estado from 0 up to 3. Estado 3 starts the charge,
 * which loses the level unless the last hits land first; death kills the charge and completes the
 * level.
 */
using DG.Tweening;
using UnityEngine;

public class Jefe_Mascara : MonoBehaviour
{
	public Plataforma _plataforma;

	public Transform pivo;
	public Transform bone_B;
	public Transform bone_C;
	
	public AudioClip sonido_golpe;
	public AudioClip sonido_risa;

	private int estado;
	private bool muerto;

	public int puntos = 10;
	/// <summary>
	/// Checked before the decrement: hits 5, 10 and 15 see vida 16, 11 and 6 and enter estado 1, 2
	/// and 3, and hit 20 sees 1 and kills.
	/// </summary>
	private int vida = 20;

	private float rango_mov_rutina_1 = 5f;
	private float vel_rutina_1 = 2f;

	private void Start()
	{
		LasVariables._jefe_mascara = this;

		float _xrnd = Random.Range(-1f, 1f);

		// Starts on a random side, with x kept between 3 and 5 units from the center.
		Vector3 _pos_inicial = new Vector3(0, 2, Random.Range(-rango_mov_rutina_1, rango_mov_rutina_1));
		if (_xrnd >= 0f)
		{
			_pos_inicial.x = Random.Range(3f, rango_mov_rutina_1);
		}
		else
		{
			_pos_inicial.x = Random.Range(-rango_mov_rutina_1, -3f);
		}

		transform.localPosition = _pos_inicial;
	}

	public void Run()
	{
		Rutina_1();
	}

	public void Rutina_1()
	{
		if (transform.localPosition.x > 0)
		{
			transform.DOLocalMove(new Vector3(-rango_mov_rutina_1, 2, Random.Range(-rango_mov_rutina_1, rango_mov_rutina_1)), vel_rutina_1).OnComplete(Rutina_1);
		}
		else
		{
			transform.DOLocalMove(new Vector3(rango_mov_rutina_1, 2, Random.Range(-rango_mov_rutina_1, rango_mov_rutina_1)), vel_rutina_1).OnComplete(Rutina_1);
		}
	}

	public void Rutina_Final()
	{
		bone_C.DOKill();
		bone_C.DOLocalRotate(new Vector3(0, 90, 0), 0.5f).SetDelay(0.75f);
		bone_C.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).SetDelay(0.75f+1.5f);

		transform.DOKill();
		transform.DOLocalMove(new Vector3(0, 2, 8), 0.25f);
		// Both moves run on transform: the 0.25 s hop to z 8 ends before the 3 s charge to z -25
		// starts after its 0.75 s delay, and finishing the charge calls On_RutinaFinal_Complete.
		transform.DOLocalMove(new Vector3(0, 2, -25), 3).SetDelay(0.75f).OnComplete(On_RutinaFinal_Complete);
	}
	
	private void On_RutinaFinal_Complete()
	{
		transform.DOKill();
		LasVariables._jefe_mascara = null;
		_plataforma._parent_plataformas.On_PerderVida(transform.position);
		_plataforma.Do_Level_Perdido();
	}

	public void Recibir_Golpe()
	{
		if (muerto) { return; }

		Do_Animacion_Dolor();

		if (vida <= 16 && estado == 0)
		{
			estado = 1;
			puntos = 15;

			rango_mov_rutina_1 = 6.5f;
			vel_rutina_1 = 1.8f;

			transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.5f).SetEase(Ease.InElastic);
		}

		if(vida <= 11 && estado == 1)
		{
			estado = 2;
			puntos = 20;

			rango_mov_rutina_1 = 8f;
			vel_rutina_1 = 1.6f;

			transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.InElastic);
		}

		if (vida <= 6 && estado == 2)
		{
			estado = 3;
			Rutina_Final();
		}

		if(estado == 3)
		{
			// Every hit from the one that enters estado 3 onward adds 10, so puntos goes from 20
			// to 80 across hits 15 to 20.
			puntos += 10;
		}

		if (vida > 1)
		{
			vida--;
		}
		else
		{
			Jugar_Root.puedo_disparar = false;
			muerto = true;
			Do_Animacion_Muerte();
		}
	}

	public void Do_Animacion_Dolor()
	{
		Jugar_Root.Do_Sonido(sonido_golpe, 0.75f);

		pivo.DOKill();
		// Reset before shaking so that repeated hits don't stack rotation offsets.
		pivo.localRotation = Quaternion.identity;
		bone_C.DOKill();
		pivo.DOShakeRotation(0.5f, 90f, 10, 90, true);
		bone_C.DOLocalRotate(new Vector3(0, 90, Random.Range(-60, 60)), 0.25f);
		bone_C.DOLocalRotate(Vector3.zero, 0.25f).SetDelay(0.25f);
	}

	public void Do_Animacion_Risa()
	{
		Jugar_Root.Do_Sonido(sonido_risa, 1f);

		float _giro = 0.112f;

		pivo.localPosition = Vector3.zero;
		pivo.DOShakePosition(_giro * 6, 0.5f, 10, 90, false, true);
		bone_C.DOKill();
		bone_C.DOLocalRotate(new Vector3(0, 50, 0), _giro);
		bone_C.DOLocalRotate(new Vector3(0, -20, 0), _giro).SetDelay(_giro);
		bone_C.DOLocalRotate(new Vector3(0, 50, 0), _giro).SetDelay(_giro * 2);
		bone_C.DOLocalRotate(Vector3.zero, _giro).SetDelay(_giro * 3);
	}

	public void Do_Animacion_Muerte()
	{
		// Also kills the charge tween, so On_RutinaFinal_Complete cannot fire after death.
		transform.DOKill();
		transform.DOLocalMove(new Vector3(0, 12, 8), 0.5f);
		transform.DOScale(Vector3.zero, 0.5f).OnComplete(On_AnimacionMuerte_Complete);
	}

	private void On_AnimacionMuerte_Complete()
	{
		_plataforma.Do_LevelComplete();
	}
}
