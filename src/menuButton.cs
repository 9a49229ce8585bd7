using UnityEngine;
using UnityEngine.SceneManagement;

public class menuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Loads scenes by name; these names must match the build settings.
	/// </summary>
	public void Menu(){
		SceneManager.LoadScene("title");
	}

	public void LevelSelect(){
		SceneManager.LoadScene("levelSelect3D");
	}
}
