using UnityEngine;

public class SinThis : MonoBehaviour {
	public float _Time;
	public float _Period;
	public float _Angle;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Sways on Y between -_Angle and +_Angle; one full swing takes 2π times _Period seconds.
		_Time = _Time + Time.deltaTime;

		//calculate the sine of the scaled time
		float sin = Mathf.Sin(_Time/_Period);

		//calculate rotation based on the sine and _Angle
		transform.localRotation = Quaternion.Euler(new Vector3(0,sin * _Angle,0));
	}
}
