/*
 * Reset empties the completed levels and sets earned hearts to 0.
 */
using UnityEngine;

public class ResetDemoProgress : MonoBehaviour {
	public void Reset(){
		SaveData.PlayersProgress.ResetDemoProgress ();
	}
}
