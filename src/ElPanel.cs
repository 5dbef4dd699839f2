/*
 * Base panel: Run forwards to LocalRun, and subclasses override layout, Show and Hide.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ElPanel : MonoBehaviour {

    public void Run() {
        LocalRun();
    }
	public virtual void LocalRun() {

	}

	public virtual void Show() {

	}

    public virtual void Hide() {

    }
}
