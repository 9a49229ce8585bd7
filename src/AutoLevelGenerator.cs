using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the level list by generating random layouts until cutoff new, non-duplicate levels with at
/// least one solution have been saved.
/// </summary>
public class AutoLevelGenerator : MonoBehaviour {

	private int count = 0;
    public int cutoff = 10;

    void Start () {
	}

	void Update(){
		
	}


	public void AutoGenerate(){
        GetComponent<LevelCreation>().createLevel();
        // Only saved levels advance count, so an unsolvable or duplicate run of layouts keeps this
        // loop spinning within one frame.
        while (count < cutoff) {
			GetComponent <GameScript>().resetField ();
			GetComponent <LevelGenerator> ().RandomizeLevel ();
			if (!GetComponent <LevelCreation>().checkDup (GetComponent<LevelCreation>().makeLevel ())) {
				gameObject.GetComponent <Solvability> ().Solve ();
				if (gameObject.GetComponent <Solvability> ().solutions > 0) {
					GetComponent<LevelCreation>().saveLevel ();
					count++;
				}
			}
		}
        GetComponent<LevelManager>().loadIndexDropdown(GameObject.Find("IndexDrop").GetComponent<Dropdown>());
    }
}
