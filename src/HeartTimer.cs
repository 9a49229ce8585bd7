using UnityEngine;

public class HeartTimer : MonoBehaviour {
	private void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Saves progress whenever this object is destroyed, including on scene change.
	/// </summary>
	private void OnDestroy () {
		SaveData.SavePlayerData ();
	}
}
