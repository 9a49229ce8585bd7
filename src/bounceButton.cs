/*
 * Gives a UI button a press-in bounce along z, then runs an action that depends on the scene and
 * the button's name once a press is released without dragging far. Start picks the bounce depths
 * from the active scene and object name. OnPointerDown tweens to bounceTo, and OnPointerUp tweens
 * to bounceBack, calling clickComplete only for short pointer movement. clickComplete routes by
 * scene: size buttons on the title set the board size and open level select, level-select buttons
 * load the level named by the object, and other scenes handle Reset, LS and Next. animateToLevel
 * and loadALevel fly the button into the camera, then hand off to the transition and level loader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof(RectTransform))]

public class bounceButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private RectTransform rectTran;
	private float bounceBack;
	private float bounceTo;
	private Vector2 startPos;
	public Image transitionImage;

	void Start () {
		rectTran = GetComponent<RectTransform> ();
		// title bounces, level select bounces, editor bounces, level play bounces
		if(SceneManager.GetActiveScene().name == "title"){
			bounceTo = 25f;
			bounceBack = 12.51f;
		}else if(SceneManager.GetActiveScene().name == "levelSelect3D"){
			if(gameObject.name == "Menu"){
				bounceTo = 6f;
			}else {
				bounceTo = .1f;
			}
		}else{ // editor
			bounceTo = 15f;
		}

	}

	void Update() {

	}

	public void OnPointerDown(PointerEventData eventData) {
		startPos = eventData.position;
		LeanTween.moveZ(rectTran, bounceTo, 0.05f);
	}

	public void OnPointerUp(PointerEventData eventData) {
		// fix so the object is not stranded up when dragged
		if((startPos - eventData.position).magnitude < 100f){
			LeanTween.moveZ(rectTran, bounceBack, 0.04f).setOnComplete(clickComplete);
		}else {
			// click was interrupted, just go back up
			LeanTween.moveZ(rectTran, bounceBack, 0.04f);
		}
		
	}

	void clickComplete(){
		if(SceneManager.GetActiveScene().name == "title"){
			LevelManager lm = GameObject.Find("LevelManager").GetComponent<LevelManager>();
			if(gameObject.name == "5x5"){
				lm.updateSize(5);
				lm.loadLevelSelect();
			}
			if(gameObject.name == "6x6"){
				lm.updateSize(6);
				lm.loadLevelSelect();
			}
			if(gameObject.name == "7x7"){
				lm.updateSize(7);
				lm.loadLevelSelect();
			}
		} else if (SceneManager.GetActiveScene().name == "levelSelect3D"){
			if(gameObject.name == "Menu"){
				SceneManager.LoadScene("title");
			}else {
				// Buttons here other than Menu must be named with their level number, or int.Parse
				// throws.
				LevelManager.loadLevel(int.Parse(gameObject.name));		
			}	
		} else {
			GameObject game = GameObject.Find ("Game");
			if(gameObject.name == "Reset"){
				game.GetComponent<GameScript>().resetplayer ();
			}
			if(gameObject.name == "LS"){ 
				game.GetComponent<LevelManager>().loadLevelSelect();
			}
			if(gameObject.name == "Next"){
				game.GetComponent<GameScript>().nextLevel();
			}
		}

	}

	void animateToLevel(){
		LeanTween.moveLocalZ(gameObject, -.35f, .1f);
		LeanTween.rotateX(gameObject, -8.5f, .1f);
		// The slide lasts |x|/9 seconds, e.g. x = -4.5 gives 0.5 s, and the later tweens are
		// delayed by it so they start after the slide.
		float delay = Mathf.Abs(transform.position.x) / 9f;
		LeanTween.moveLocalX(gameObject, 4.5f, delay).setDelay(.1f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.moveY(gameObject, (Camera.main.transform.position.y + .5f), .2f).setDelay(delay + .1f).setEase(LeanTweenType.easeOutCirc);
		LeanTween.move(gameObject, Camera.main.transform.position, .3f).setDelay(delay + .2f).setOnComplete(loadALevel);
	}

	void loadALevel(){
		transitionImage.transform.GetChild(0).GetComponent<Text>().text = gameObject.name;
		transitionImage.transform.GetChild(0).GetComponent<Text>().color = transform.GetChild(0).GetComponent<Text>().color;
		transitionImage.material = gameObject.GetComponent<Renderer>().material;
		transitionImage.gameObject.SetActive(true);
		transitionImage.transform.root.GetComponent<Transition>().TransitionMeLSButton();
		LevelManager.loadLevel(int.Parse(gameObject.name));	
	}
}
