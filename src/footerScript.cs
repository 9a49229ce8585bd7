/*
 * UpdateFooter writes the current board size and level index into the attached Text, e.g. "5x5 -
 * 3".
 */
using UnityEngine;
using UnityEngine.UI;

public class footerScript : MonoBehaviour {
	private Text _footer;

	void Awake () {
		_footer = GetComponent<Text>();
	}

	public void UpdateFooter() {
		int dim = LevelManager.CurrentDimension;
		_footer.text = dim + "x"	+ dim + " - " + LevelManager.CurrentIndex;
		Debug.Log("hey");
	}
}
