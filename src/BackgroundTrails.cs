/*
 * Fills the background with trail objects at random viewport spots: a burst of 50 to 79 in Start,
 * then one more each time count passes rate seconds.
 */
using UnityEngine;

public class BackgroundTrails : MonoBehaviour {
	public GameObject background;
	public Camera main;
	public GameObject trailPrefab;
	private float count = 0;
	public float rate = 5f;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < Random.Range (50, 80); i++) {
			GameObject trail = Instantiate(trailPrefab, main.ViewportToWorldPoint(new Vector2(Random.Range(0f,1f),Random.Range(0f,1f))), Quaternion.identity);
			// The point from ViewportToWorldPoint is set to z 0, which puts the trail on the world
			// z 0 plane before it is parented to background.
			trail.transform.position = new Vector3 (trail.transform.position.x, trail.transform.position.y, 0);
			trail.transform.parent = background.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (count > rate) {
			GameObject trail = Instantiate(trailPrefab, main.ViewportToWorldPoint(new Vector2(Random.Range(0f,1f),Random.Range(0f,1f))), Quaternion.identity);
			trail.transform.position = new Vector3 (trail.transform.position.x, trail.transform.position.y, 0);
			trail.transform.parent = background.transform;
			count = 0;
		} else {
			count += Time.deltaTime;
		}
	}
}
