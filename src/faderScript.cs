/*
 * Fades its Image to transparent over 0.2 s at start in the title and level scenes; fadeOut brings
 * it back to opaque in 0.1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class faderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string sceneName = SceneManager.GetActiveScene().name;
		if(sceneName == "title" || sceneName == "level"){
			GetComponent<Image>().CrossFadeAlpha(0.0f, .2f, false);
		}
	}

	public void fadeOut(){
		GetComponent<Image>().CrossFadeAlpha(1.0f, .1f, false);

	}
}
