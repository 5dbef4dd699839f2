/*
 * Flip animation for one UI rect. Run sizes and places it, then tilts it 90 degrees on X so it is
 * hidden edge-on. Show rotates it flat and Hide rotates it back.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class UiItemAnimacion {

    public RectTransform rectTransform;
    Vector2 pos_final;
    Vector2 size;

    public void Run(Vector2 _p_fin, Vector2 _s) {
        pos_final = _p_fin;
        size = _s;
        rectTransform.sizeDelta = size;
        rectTransform.localPosition = pos_final;
        rectTransform.localEulerAngles = new Vector3(90,0,0);
    }

    public void Show(float delay = 0) {
        // Show waits an extra time_trans beyond its own delay before rotating.
        rectTransform.DOLocalRotate(new Vector3(0,0,0), LasVariables.time_trans).SetDelay(delay + LasVariables.time_trans);
    }

    public void Hide(float delay = 0) {
        rectTransform.DOLocalRotate(new Vector3(90,0,0), LasVariables.time_trans).SetDelay(delay);
    }

}
