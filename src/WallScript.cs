using UnityEngine;
using UnityEngine.SceneManagement;

public class WallScript : MonoBehaviour {

	public enum State
	{
		Clear,
		Filled
		
	}


	public State currentState;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Right-clicking a wall marks it filled, but only in the editor scene.
	/// </summary>
	void OnMouseOver()
	{
		if (SceneManager.GetActiveScene().name == "editor")
		{
			if ((Input.GetMouseButtonDown(1)))
			{
				currentState = State.Filled;
				GetComponent<SpriteRenderer>().color = Color.red;
			}
		}
	}
}
