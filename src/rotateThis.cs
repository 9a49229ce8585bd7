/*
 * Spins the object about rot at speed degrees per second; changeGear sets a new speed and tweens
 * its grandchild's local x to that gear's position.
 */
using UnityEngine;

public class rotateThis : MonoBehaviour {

	public Vector3 rot = new Vector3(0f,0f,1f);
	float speed;

	// Use this for initialization
	void Start () {
		speed = 300;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rot, speed*Time.deltaTime);
	}

	public void changeGear(int gear){
		LeanTween.cancel(transform.GetChild(0).GetChild(0).gameObject);
		if(gear == 1){
			// Tween time scales with the speed gap, e.g. from 300 this lasts 100/1200, about 0.083
			// s.
			LeanTween.moveLocalX(transform.GetChild(0).GetChild(0).gameObject, .2f, Mathf.Abs(speed-200)/1200f);
			speed = 150;
		}
		if(gear == 2){
			LeanTween.moveLocalX(transform.GetChild(0).GetChild(0).gameObject, .15f, Mathf.Abs(speed-300)/1200f);
			speed = 300;
		}
		if(gear == 3){
			LeanTween.moveLocalX(transform.GetChild(0).GetChild(0).gameObject, .1f, Mathf.Abs(speed-400)/1200f);
			speed = 450;
		}
	}
}
