/*
 * Base list row that sets an optional icon and a text label, then restores full scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ElItemLista : MonoBehaviour {

	public Image img;
	public Text txt_copy;
	
	public virtual void Run(Sprite _i = null, string _t = null) {
		if(_i != null) {
			img.sprite = _i;
		}
		txt_copy.text = _t;
		transform.localScale = Vector3.one;
	}

}
