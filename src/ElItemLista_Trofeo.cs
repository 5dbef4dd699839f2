/*
 * List row that adds a trophy library entry reference to the base row.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ElItemLista_Trofeo : ElItemLista {

	public Lib_Trofeos_Item item_lib;
	
	public override void Run(Sprite _i, string _t) {
		base.Run(_i, _t);
	}

}
