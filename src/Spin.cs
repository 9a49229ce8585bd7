using UnityEngine;

public class Spin : MonoBehaviour {

	float x;
	float y;
	float z;
	Vector3 rot;
	float speed;


	// Use this for initialization
	void Start () {
		speed = 100;
		// Picks a random axis with components in steps of 10 from 0 to 360.
		x = Random.Range (0, 37)*10f;
		y = Random.Range (0, 37)*10f;
		z = Random.Range (0, 37)*10f;
		rot = new Vector3 (x,y,z);

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rot, speed*Time.deltaTime);
	}
}
