/*
 * Keeps its object across scene loads, destroying it if another copy exists.
 */
using UnityEngine;


public class DontDestroyOnLoad : MonoBehaviour {


    private void Start () {
		DontDestroyOnLoad (this);
		if(FindObjectsOfType(GetType()).Length > 1)
        {
          Destroy(gameObject);
        }
    }

}
