using UnityEngine;
using UnityEngine.SceneManagement;

public class preloadScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves on to the title scene once this scene reports it has loaded.
		if(SceneManager.GetActiveScene().isLoaded){
			SceneManager.LoadScene("title");
		}
	}
}
