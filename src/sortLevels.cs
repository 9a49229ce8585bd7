using UnityEngine;

public class sortLevels : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The body is empty.
	/// </summary>
	void crap(){
	}
}
