/*
 * Drives a thrown projectile. Activar starts a one-second move to z 29, tints the trail and sets a
 * timed destroy as a fallback. While the game is in the playing state, Update checks the raycast
 * hits shared through Jugar_Root and reacts to the first nearby collider with a known tag. Each
 * outcome reports points or lives to Jugar_Root, and the projectile then sticks to what it hit,
 * bounces away or is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Proyectil : MonoBehaviour {

    public Jugar_Root _root;
    public TrailRenderer _trail;
    bool activo;

    public void Activar() {
        activo = true;
        /*
        *   DOTWEEN
        */
        transform.DOMoveZ(29f, 1f).OnComplete(Reciclar);
        /*
        *   DOTWEEN
        */
        _trail.material.DOColor(LasVariables.colores_trail[LasVariables.colortrail_actual],"_TintColor", 1f);
        // Removes the projectile after 10 seconds whatever happened, including when it stayed
        // stuck to a target.
        Invoke("Reciclar", 10f);
    }

    void Update () {

        if(Jugar_Root.estado != Jugar_Estado.JUGANDO) return;

        if(!activo) return;


        // Passing z 25 without a hit costs a life; the tween still runs on to z 29 and then
        // destroys the projectile.
        if(transform.position.z > 25) {
            _root.On_PerderVida(transform.position);
            activo = false;
            return;
        }

        foreach(RaycastHit hit in Jugar_Root.hits) {
            // Only hits within 2 units count, and the first matching tag ends the scan.
            if(Vector3.Distance(transform.position, hit.point) < 2f) {
                if(hit.collider.tag == "MANIQUI") {
                    Pegar_Maniqui(hit.collider.transform, hit.point);
                    activo = false;
                    break;
                }
                else if(hit.collider.tag == "MONEDA") {
                    Moneda _mon =  hit.collider.transform.GetComponent<Moneda>();
                    _mon.Recibir_Golpe();
                    _root.On_GanarVida(hit.collider.transform.position);
                    transform.DOKill();
                    Reciclar();
                    activo = false;
                    break;
                }
                else if(hit.collider.tag == "NOT_SUAVE") {
                    Pegar_NOT_SUAVE(hit.collider.transform, hit.point);
                    break;
                }
                else if(hit.collider.tag == "NOT_DURO") {
                    Pegar_NOT_DURO(hit.collider.transform, hit.point);
                    break;
                }
                else if(hit.collider.tag == "JEFE_MASCARA") {
                    Pegar_Jefe_Mascara(hit.collider.transform, hit.point);
                    activo = false;
                    break;
                }
            }
        }

    }

    void Pegar_Maniqui(Transform _trans, Vector3 _pos) {
            // DOKill stops the flight without firing its OnComplete, so the projectile is not
            // destroyed at z 29 and stays parented to the mannequin.
            transform.DOKill();
            transform.parent = _trans;
            transform.position = _pos;

            transform.rotation = Quaternion.Euler(Vector3.zero);

            Maniqui maniqui = _trans.GetComponent<Maniqui_Collider>().mi_maniqui;
            maniqui.Recibir_Golpe();
            _root.On_GanarPuntos(maniqui.puntos, _pos, maniqui.suma, maniqui.tipo_sonido);

    }

    void Pegar_Jefe_Mascara(Transform _trans, Vector3 _pos) {
            transform.DOKill();
            transform.rotation = Quaternion.Euler(Vector3.zero);
            Jefe_Mascara jm = _trans.GetComponent<Jefe_Mascara>();
            jm.Recibir_Golpe();
            _root.On_GanarPuntos(jm.puntos, _pos, 0, Tipo_Sonido.MANIQUI_COMUN);
            Reciclar();
    }

    void Pegar_NOT_SUAVE(Transform _trans, Vector3 _pos) {
        activo = false;
        transform.DOKill();
        transform.parent = _trans;
        transform.position = _pos;

        transform.rotation = Quaternion.Euler(Vector3.zero);
        _root.On_PerderVida(transform.position);
    }

    void Pegar_NOT_DURO(Transform _trans, Vector3 _pos) {
        activo = false;
        transform.DOKill();
        _root.On_PerderVida(transform.position);
        Vector3 end_pos = transform.position + new Vector3(  Random.Range(-4f, 4f),
                                                             Random.Range(1f, 5f),
                                                             Random.Range(-4f, 4f));
        Vector3 end_pos_ground = new Vector3(end_pos.x, Random.Range(0.25f, 0.75f), end_pos.z);
        // Fall time grows with height at 0.3 s per unit of end_pos.y; a y of 4 gives 1.2 s.
        float new_duration = end_pos.y * 0.3f;
        Sequence seq = DOTween.Sequence();
        // The sequence is a 0.35 s hop with a random spin, then a bounce down to the ground point,
        // then a 0.35 s shrink, so it lasts 0.7 s plus the fall time.
        seq.Append(transform.DOLocalMove(end_pos, 0.35f));
        seq.Insert(0, transform.DOLocalRotate(new Vector3(  Random.Range(-180f, 180f),
                                                            Random.Range(-180f, 180f),
                                                            Random.Range(-180f, 180f)), 0.35f));
        seq.Append(transform.DOLocalMove(end_pos_ground, new_duration).SetEase(Ease.OutBounce));
        seq.Append(transform.DOScale(Vector3.zero, 0.35f).SetEase(Ease.Linear));
        // Starts the drop to y 0 together with the shrink, so both end at the same time.
        seq.Insert(seq.Duration(true) - 0.35f, transform.DOLocalMoveY(0f, 0.35f));
        seq.OnComplete(Reciclar);
    }

    void Reciclar() {
        Destroy(gameObject);
    }

}
