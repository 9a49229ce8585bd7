/*
 * Spins the title rook about a random axis made of multiples of 10, while randomMovement tweens it
 * to points within 0.1 of its starting position, chaining itself on completion.
 */
using UnityEngine;

public class rookTitle : MonoBehaviour {

	float x;
	float y;
	float z;
	Vector3 rot;
	float speed;
	Vector3 origin;


	// Use this for initialization
	void Start () {
		origin = transform.position;
		speed = 100;
		x = Random.Range (0, 37)*10f;
		y = Random.Range (0, 37)*10f;
		z = Random.Range (0, 37)*10f;
		rot = new Vector3 (x,y,z);

		randomMovement();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(-rot, speed*Time.deltaTime);
	}

	void randomMovement(){
		float xrand = Random.Range (origin.x + 0.1f, origin.x - .1f);
		float yrand = Random.Range (origin.y + 0.1f, origin.y - .1f);
		float zrand = Random.Range (origin.z + 0.1f, origin.z - .1f);

		Vector3 target = new Vector3 (xrand, yrand, zrand);
		// Duration is 20 seconds per unit of distance, e.g. 0.1 away takes 2 s.
		LeanTween.move(gameObject, target, (transform.position - target).magnitude*20f).setOnComplete(randomMovement);
	}
}
