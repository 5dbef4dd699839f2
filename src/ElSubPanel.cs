/*
 * Base for subpanels; LocalRun is an empty setup hook that subclasses override.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class ElSubPanel : MonoBehaviour {

public RectTransform mi_rectTransform;

public virtual void LocalRun()
{
        
}

}
