/*
 * Handles a dummy being hit. On the first hit it detaches from its parent and swaps to its broken
 * model if it has one. It throws each model piece along a random tween that bounces, shrinks and
 * sinks, then tells its platform. Each finished piece sequence counts toward destroying the object
 * once all are done, and later hits only increase suma.
 */
using DG.Tweening;
using UnityEngine;

public class Maniqui : MonoBehaviour
{
    public int puntos = 0;
    public int _item_malla;
    public Plataforma _plataforma;
    public Transform[] modelos;
    private bool golpeado = false;
    public int suma = 0;
    private int suma_borrar = 0;
    public Tipo_Sonido tipo_sonido;

    [Space]
    public Transform item_golpeable;
    public Transform item_colliders;

    [Space]
    public bool es_rompible = false;
    public Transform completo;
    public Transform pedasos;


    public void Run()
    {
        // Parents the colliders under the hittable item so they move with it.
        item_colliders.parent = item_golpeable;
        if(es_rompible)
        {
            pedasos.gameObject.SetActive(false);
        }
    }
    public void Recibir_Golpe()
    {
        // Detached before anything else, so the pieces keep animating even if the platform rotates
        // or is destroyed.
        transform.parent = null;

        if (golpeado) //esto es por si le pegan varias balas al mismo maniqui...
        {
            suma++;
            return;
        }

        if(es_rompible)
        {
            completo.gameObject.SetActive(false);
            pedasos.gameObject.SetActive(true);
        }

        foreach (Transform _t in modelos)
        {
            Vector3 _p = _t.position + new Vector3(
                Random.Range(-2.5f, 2.5f), Random.Range(1f, 5f), Random.Range(1f, 7f)
            );
            Vector3 _pp = new Vector3(_p.x, Random.Range(.25f, .75f), _p.z);
            // Bounce duration scales with the peak height; a peak y of 5 gives 1.5 seconds.
            float _v = _p.y * .3f;
            // The drop to y -2 is inserted 0.35 s before the sequence ends, so it runs alongside
            // the shrink.
            Sequence _s = DOTween.Sequence();
            _s.Append(
                _t.DOMove(_p, 0.35f)
            ).Insert(0, 
                _t.DOLocalRotate(new Vector3(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f)), 0.35f, RotateMode.Fast)
            ).Append(
                _t.DOMove(_pp, _v).SetEase(Ease.OutBounce)
            ).Append(
                _t.DOScale(Vector3.zero, .35f).SetEase(Ease.Linear)
            ).Insert(_s.Duration(true) - 0.35f,
                _t.DOMoveY(-2, 0.35f)
            ).OnComplete(Reciclar);
        }

        _plataforma.On_Maniqui_Hit(_item_malla);

        golpeado = true;
    }
    private void Reciclar()
    {
        suma_borrar++;
        // Destroys the object only after every model's sequence has called back.
        if (suma_borrar >= modelos.Length)
        {
            Destroy(gameObject);
        }
    }
}
