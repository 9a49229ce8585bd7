using UnityEngine;

public class FollowThis : MonoBehaviour {

	public GameObject focus;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Steps at most 1 unit per frame, so the follow speed depends on frame rate.
		transform.position = Vector3.MoveTowards (transform.position, focus.transform.position, 1f);
	}
}
