/*
 * Stores the renderer's starting material so revertColor can restore it after recoloring.
 */
using UnityEngine;

public class orbitColor : MonoBehaviour {
	private Material originalMat;

	void Start () {
		originalMat = gameObject.GetComponent<Renderer>().material;
	}

	public void revertColor(){
		gameObject.GetComponent<Renderer>().material = originalMat;
	}
}
