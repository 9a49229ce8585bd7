/*
 * Switches each of the first six children's rotateThis components to one shared gear; idle picks
 * first or second gear at random.
 */
using UnityEngine;

public class LevelRook : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void shiftToThird(){
		for(int i = 0; i < 6; i++){			
			transform.GetChild(i).GetComponent<rotateThis>().changeGear(3);
		}		
	}

	public void shiftToSecond(){
		for(int i = 0; i < 6; i++){			
			transform.GetChild(i).GetComponent<rotateThis>().changeGear(2);
		}		
	}

	public void shiftToFirst(){
		for(int i = 0; i < 6; i++){	
			transform.GetChild(i).GetComponent<rotateThis>().changeGear(1);
		}		
	}

	public void idle(){
		// Integer Random.Range excludes the max, so roll is 0 or 1 and idle never picks third
		// gear.
		int roll = Random.Range(0,2);
		if(roll == 0){
			shiftToFirst();
		}
		if(roll == 1){
			shiftToSecond();
		}

	}
}
