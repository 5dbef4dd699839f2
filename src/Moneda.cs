/*
 * Plays a coin pickup animation when hit. The coin detaches, then rises 10 units, turns and
 * shrinks to nothing over 0.5 seconds all at once, and destroys itself when the sequence ends.
 */
using DG.Tweening;
using UnityEngine;

public class Moneda : MonoBehaviour
{
    public void Recibir_Golpe()
    {
        transform.parent = null;
		
		Sequence _s = DOTween.Sequence();
		_s.Insert(0, transform.DOLocalMove(transform.localPosition + new Vector3(0, 10f, 0), 0.5f)
        ).Insert(0, transform.DORotate(new Vector3(0, 180f, 0), 0.5f, RotateMode.Fast)
		).Insert(0, transform.DOScale(Vector3.zero, 0.5f)
		).OnComplete(Reciclar);
	}
    private void Reciclar()
    {
        Destroy(gameObject);
    }
}
