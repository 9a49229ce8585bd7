using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level-select grid one button at a time as a coroutine, so the buttons appear in
/// sequence instead of all in one frame.
/// </summary>
public class UILevelSelect : MonoBehaviour {
	public GameObject prefabRow;
	public GameObject prefabLSButton;
	public ScrollRect scroll;
	public Transform contentArea;

	private List<Level> _Levels {
		get { return LevelManager.LoadedGameLevels.Levels; }
	}

	private int _levelCount {
		get { return LevelManager.LoadedGameLevelCount; }
	}

	private int _dimension {
		get { return LevelManager.CurrentDimension; }
	}

	private int _rowsTotal {
		get { return LevelManager.TotalRows; }
	}

	private int _rowsAvailable {
		get { return LevelManager.TotalRowsAvailable; }
	}

	private int _levelsPerRow {
		get { return LevelManager.levelsPerRow; }
	}

	IEnumerator BuildLevelSelect() {
		bool colorBool;

		// build rows based upon level count
		for (int row = 0; row < _rowsTotal; row++) {

			// determine row shading
			bool isRowUnlocked = (row + 1) <= _rowsAvailable;

			// instantiate a new row
			GameObject newRow = Instantiate(prefabRow);
			// Passing false keeps the prefab's local layout values so the parent's layout group
			// positions the row.
			newRow.transform.SetParent(contentArea, false);

			// populate row with level select buttons
			for (int col = 1; col <= _levelsPerRow; col++) {

				// determine button shading
				colorBool = (row + col - 1) % 2 != 0;

				// generate button index
				int levelNumber = (row * _levelsPerRow) + col;

				// instantiate the new button
				GameObject newButton = Instantiate(prefabLSButton);
				UILevelSelectButton ScriptLSButton = newButton.GetComponent<UILevelSelectButton>();

				// setup the newly instantiated button
				ScriptLSButton.SetupButton(levelNumber, colorBool, isRowUnlocked);
				newButton.transform.SetParent(newRow.transform, false);

				// animate the new button
				ScriptLSButton.AnimateButton();

				// Staggers each button's entrance by 0.1 seconds; a 5x5 grid takes about 2.5
				// seconds to finish.
				yield return new WaitForSeconds(0.1f);
			}
		}

		Debug.Log("Finished CoRoutine");
	}

	private void Start() {
		Debug.Log("Starting CoRoutine");
		// Fixes the dimension at 5 before the coroutine reads the row counts through the
		// LevelManager properties.
		LevelManager.CurrentDimension = 5;
		StartCoroutine("BuildLevelSelect");
	}

}
