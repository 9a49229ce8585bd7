/*
 * Counts a press as a click only if no drag event arrived between pointer down and up, and only
 * then starts poopTest's level-select button animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class poopTestLS : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

	bool isClick;
	poopTest poop;

	void Start () {
		poop = GetComponent<poopTest>();
		isClick = false;
	}

	public void OnPointerDown(PointerEventData eventData) {
		//start clicking
		isClick = true;
	}

	public void OnDrag (PointerEventData eventData) {
		isClick = false;
	}

	public void OnPointerUp(PointerEventData eventData) {
		if(isClick){
			poop.animateLSButton();
		}
		isClick = false;
	}

}
