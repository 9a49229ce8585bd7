/*
 * Toggles a credits panel: each call to toggle either slides the panel's first child down to y 0
 * or back up to y 600. It also highlights or restores the button's image and swaps its label
 * between "credits" and "back".
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {

	public GameObject panel;
	public Color selected;
	private Color notSelected;
	private UnityEngine.UI.Text text;
	private bool tog;
	
	// Use this for initialization
	void Start () {
		tog = false;
		text = transform.GetChild (1).gameObject.GetComponent <UnityEngine.UI.Text> ();
		notSelected = transform.GetChild (0).GetComponent <UnityEngine.UI.Image> ().color;
	}
	public void toggle(){
		if (tog) {
			Out ();
			tog = false;
			text.text = "credits";
		} else {
			In ();
			tog = true;
			text.text = "back";
		}
	}
	/// <summary>
	/// Making the panel and the button the last siblings draws them over the rest of their parent.
	/// </summary>
	void In(){
		panel.transform.SetAsLastSibling ();
		transform.SetAsLastSibling ();
		transform.GetChild (0).GetComponent <UnityEngine.UI.Image> ().color = selected;
		panel.SetActive (true);
		// Stops a slide-out still under way, so its end cannot hide the panel again.
		LeanTween.cancel (panel.transform.GetChild (0).gameObject);
		LeanTween.moveY(panel.transform.GetChild(0).GetComponent <RectTransform>(), 0, 0.4f).setEase (LeanTweenType.easeOutQuint);
	}
	void Out(){
		transform.GetChild (0).GetComponent <UnityEngine.UI.Image> ().color = notSelected;
		// The panel stays active while it slides out, and helperOut hides it once the tween
		// completes.
		panel.SetActive (true);
		LeanTween.moveY(panel.transform.GetChild(0).GetComponent <RectTransform>(), 600, 0.4f).setOnComplete(helperOut);
	}
	void helperOut(){
		panel.SetActive (false);
	}
	
}
