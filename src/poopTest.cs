/*
 * Animates a UI panel into a full-screen transition, then changes scene. animate, animateLevel and
 * animateLS slide the panel to the horizontal screen centre, fade in its first child and grow both
 * through setFrame and setFill. On completion each one does its own load: level select for the
 * size named by the object, plain level select, or the scene at build index 1. animateLSButton
 * spins the panel and moves the camera and menu items, then loads the level named by the object.
 * The load callbacks pass this panel's sibling index to the root Transition's TransitionMe.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class poopTest : MonoBehaviour {

	Vector2 frame;
	Vector2 fill;
	public LevelManager lm;
	Transition root;
	public GameObject menu;
	public GameObject heartDisplay;

	// Use this for initialization
	void Start () {
		root = transform.root.GetComponent<Transition>();
	}
	
	public void animate () {
		// Raycasting on the root canvas is switched off so further clicks cannot start another
		// transition while this one runs.
		transform.root.GetComponent<GraphicRaycaster>().enabled = false;
		// Last sibling draws this panel above the others while it expands.
		transform.SetAsLastSibling();
		frame = GetComponent<RectTransform>().sizeDelta;
		fill = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta;
		LeanTween.moveX(gameObject, (Screen.width * .5f), .3f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.alpha(transform.GetChild(0).GetComponent<RectTransform>(),1f,.3f);
		// The frame grows to 1070x1000 and the fill to 1065x995, 5 units smaller each way. Both
		// start after the 0.3 s slide.
		LeanTween.value(gameObject, setFrame, frame, new Vector2(1070, 1000), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f);
		LeanTween.value(gameObject, setFill, fill, new Vector2(1065, 995), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f).setOnComplete(loadLStitle);
	}

	public void animateLevel() {
		transform.root.GetComponent<GraphicRaycaster>().enabled = false;
		frame = GetComponent<RectTransform>().sizeDelta;
		fill = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta;
		LeanTween.moveX(gameObject, (Screen.width * .5f), .3f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.alpha(transform.GetChild(0).GetComponent<RectTransform>(),1f,.3f);
		LeanTween.value(gameObject, setFrame, frame, new Vector2(1070, 1000), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f);
		LeanTween.value(gameObject, setFill, fill, new Vector2(1065, 995), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f).setOnComplete(loadLSlevel);
	}

	public void animateLS() {
		transform.root.GetComponent<GraphicRaycaster>().enabled = false;
		frame = GetComponent<RectTransform>().sizeDelta;
		fill = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta;
		LeanTween.moveX(gameObject, (Screen.width * .5f), .3f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.alpha(transform.GetChild(0).GetComponent<RectTransform>(),1f,.3f);
		// The level-select target is taller, 1475 high instead of 1000.
		LeanTween.value(gameObject, setFrame, frame, new Vector2(1070, 1475), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f);
		LeanTween.value(gameObject, setFill, fill, new Vector2(1065, 1470), .3f).setEase(LeanTweenType.easeInCirc).setDelay(.3f).setOnComplete(loadMenu);
	}

	public void animateLSButton(){
		transform.root.GetComponent<GraphicRaycaster>().enabled = false;
		//rotate level select buttons
		LeanTween.rotateAround(gameObject,new Vector3(1f, 0f, 0f), 780, 1f);
		LeanTween.rotateX(Camera.main.gameObject, 0f, .2f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.moveY(menu.GetComponent<RectTransform>(), 80f, .1f).setEase(LeanTweenType.easeInCirc);
		LeanTween.moveY(heartDisplay.GetComponent<RectTransform>(), 120f, .1f).setEase(LeanTweenType.easeInCirc);
		LeanTween.moveLocalX(transform.root.GetChild(1).gameObject, -.5f, 2f);
		LeanTween.moveLocalX(transform.root.GetChild(2).gameObject, .5f, 2f);
		// The camera move starts after 0.25 s, and on completion the object's name is parsed as
		// the level number.
		LeanTween.moveZ(Camera.main.gameObject, 7f, 1f).setEase(LeanTweenType.easeInCubic).setDelay(.25f).setOnComplete(loadLevel);
	}

	public void animateReset(){
		LeanTween.rotateAround(transform.GetChild(1).gameObject, Vector3.forward, -360f, .3f).setEase(LeanTweenType.easeInOutCirc).setOnComplete(resetReset);
	}

	void resetReset(){
		transform.GetChild(1).gameObject.transform.eulerAngles = Vector3.zero;
	}

	void setFrame(Vector2 n) {
		GetComponent<RectTransform>().sizeDelta = n;
	}

	void setFill(Vector2 n) {
		transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = n;
	}

	void loadLevel () {
		LevelManager.loadLevel(int.Parse(name));
	}
	void loadLStitle() {
		// The object's name is parsed as the board size, e.g. a panel named 6 selects 6x6.
		lm.updateSize(int.Parse(gameObject.name));
		lm.loadLevelSelect();
		root.TransitionMe(transform.GetSiblingIndex());
	}

	void loadLSlevel() {
		lm.loadLevelSelect();
		root.TransitionMe(transform.GetSiblingIndex());
	}

	void loadMenu() {
		SceneManager.LoadScene(1);
		root.TransitionMe(transform.GetSiblingIndex());
	}
}
