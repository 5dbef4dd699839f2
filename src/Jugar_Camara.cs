/*
 * Moves the camera as levels advance, along an offset that rises and falls with jugador_nivel, and
 * returns it to its start pose on game over. Start records that pose and sets up each
 * CalcPosPuestos with 5 steps and a limit.
 */
using DG.Tweening;
using UnityEngine;

public class Jugar_Camara : MonoBehaviour
{
	public Transform _transform;

	private Vector3 _origin_pos;
	private Vector3 _origin_rot;

	private CalcPosPuestos calcpp_y = new CalcPosPuestos();
	private CalcPosPuestos calcpp_z = new CalcPosPuestos();
	private CalcPosPuestos calcpp_rotx = new CalcPosPuestos();

	private void Start()
	{
		_origin_pos = transform.position;
		_origin_rot = transform.eulerAngles;

		calcpp_y.Run(5, _origin_pos.y, 8);
		calcpp_z.Run(5, Mathf.Abs(_origin_pos.z), 22);
		calcpp_rotx.Run(5, transform.eulerAngles.x, 30);

		transform.eulerAngles = new Vector3(30f, 0f, 0f);

		Sequence _s = DOTween.Sequence();
		_s.Insert(0, _transform.DOLocalRotate(_origin_rot, LasVariables.time_intro));
	}

	public void On_Level_Complete()
	{
		// At the peak, y reaches 8 and rotation x reaches 30.
		float _pos_y = _origin_pos.y + calcpp_y.Calc(Jugar_Root.jugador_nivel);
		float _pos_z = _origin_pos.z - calcpp_z.Calc(Jugar_Root.jugador_nivel);
		float _rot_x = _origin_rot.x + calcpp_rotx.Calc(Jugar_Root.jugador_nivel);

		Sequence _s = DOTween.Sequence();
		_s.Insert(0, _transform.DOMove(new Vector3(0, _pos_y, _pos_z), 0.5f));
		_s.Insert(0, _transform.DOLocalRotate(new Vector3(_rot_x, 0, 0), 0.5f));
	}

	public void Do_GameOver()
	{
		Sequence _s = DOTween.Sequence();
		_s.Insert(0, _transform.DOMove(_origin_pos, 1f));
		_s.Insert(0, _transform.DOLocalRotate(_origin_rot, 1f));
	}
}

[System.Serializable]
public class CalcPosPuestos
{
	private float dist;
	private int pasos;

	public void Run(int _p, float min, float max)
	{
		pasos = _p;
		dist = max - min;
	}

	public float Calc (int nivel)
	{
		int x = nivel-1;
		// acos(cos(t))/pi is a triangle wave: with pasos 5 it climbs 0, 0.25, 0.5, 0.75, 1 over
		// levels 1 to 5 and falls back to 0 by level 9.
		float y1 = Mathf.Acos (Mathf.Cos (x * Mathf.PI / (pasos - 1))) / Mathf.PI;
		return y1 * dist;
	}
}
