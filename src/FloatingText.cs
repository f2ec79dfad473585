/*
 * Shows a string at full opacity, then fades it and raises it one unit over three seconds, then
 * returns it to the manager for reuse.
 */
using UnityEngine;
using UnityEngine.UI; 
using DG.Tweening;

public class FloatingText : MonoBehaviour {

    public Text txt; 
	
	public void Show(string value, FloatingTextManager manager)
    {
        txt.text = value; 
        txt.color = new Color(1f, 1f, 1f, 1f);
        txt.DOFade(0f, 3f).SetEase(Ease.OutSine);
        transform.DOMoveY(transform.position.y + 1f, 3f).OnComplete(() => manager.RecycleFloatingText(this));
    }
}
