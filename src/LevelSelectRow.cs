/*
 * Holds one row of the 2D level list. SetupLevels creates one button per level, sets each up from
 * the save manager, parents it under the row and applies the row's unlocked state.
 * NumberOfCompletedLevels counts the buttons marked Completed, and LevelSelect compares that count
 * with its threshold to unlock the next row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectRow : MonoBehaviour {

    public GameObject prefabLevelSelectButton;

    private List<LevelSelectButton> _levelSelectButtons;
    private int _rowNumber;

    public bool RowUnlocked { get; set; }
    public Image RowImage { get; private set; }

    public void SetupLevels(int rowNumber, int levels, bool unlocked, ref LevelSaveManager lsm)
    {
        RowUnlocked = unlocked;
        RowImage = GetComponent<Image>();
        _rowNumber = rowNumber;
        _levelSelectButtons = new List<LevelSelectButton>();
        for (int i = 0; i < levels; i++)
        {
            GameObject buttonObject = Instantiate(prefabLevelSelectButton);
            Transform buttonTransform = buttonObject.GetComponent<Transform>();
            LevelSelectButton buttonScript = buttonObject.GetComponent<LevelSelectButton>();
            // Numbers step by a fixed 10 per row; row 2, i = 0 gives level 21.
            buttonScript.Setup(ref lsm, _rowNumber * 10 + 1 + i);
            buttonTransform.SetParent(transform, false);
            _levelSelectButtons.Add(buttonScript);
            // Enabled is set after Setup because it uses the Button that Setup caches.
            buttonScript.Enabled = unlocked;
            if (!unlocked)
            {
                buttonScript.ColorSchemeLocked();
            }          
        }
    }

    public int NumberOfCompletedLevels()
    {
        int rslt = 0;
        foreach (LevelSelectButton lsb in _levelSelectButtons)
        {
            if (lsb.Completed)
                rslt++;
        }
        return rslt;
    }

}
