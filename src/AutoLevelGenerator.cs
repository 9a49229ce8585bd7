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
        count = 0;
        int tries = 0;
        GetComponent<LevelCreation>().createLevel();
        // Only saved levels advance count, so the layouts tried are bounded too: a run of
        // unsolvable or duplicate layouts cannot keep this loop spinning within one frame.
        while (count < cutoff && tries++ < cutoff * 10000) {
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
