/*
 * Lays out the level-select grid from LevelManager's row counts. Positions adds one grid point per
 * slot, at column j and row -i. displayButtons then takes buttons from the front of
 * LSButtonsInScene in order and sets each one up as unlocked. DisplayButtons is a coroutine that
 * also places, names and animates each button, applies row unlocking and waits 0.1 seconds between
 * rows. Both methods use up the list, so it must hold TotalRows × levelsPerRow buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewLevelSelectPanel : MonoBehaviour
{
    int dimension { get { return LevelManager.CurrentDimension; } }
    int rowsTotal { get { return LevelManager.TotalRows; } }
    int rowsAvailable { get { return LevelManager.TotalRowsAvailable; } }
    int levelsPerRow { get { return LevelManager.levelsPerRow; } }

    List<Vector3> positions;
    public List<NewLevelSelectButton> LSButtonsInScene;
    bool rowUnlocked;
    void Start()
    {
        Positions();
        displayButtons();
    }
    void Update()
    {
    }
    void Positions()
    {
        positions = new List<Vector3>();
        for (int i = 0; i < rowsTotal; i++)
        {
            for (int j = 0; j < levelsPerRow; j++)
            {
                Vector3 pos = new Vector3(j, -i, 0);
                positions.Add(pos);
            }
        }
    }

    IEnumerator DisplayButtons()
    {
        for (int i = 0; i < rowsTotal; i++)
        {
            bool rowUnlocked = i + 1 <= rowsAvailable;
            for (int j = 1; j <= levelsPerRow; j++)
            {
                // number starts at 1; for example, row i = 1 and column j = 3 with 10 per row give
                // 13.
                int number = i * levelsPerRow + j;
                bool tutorialUnlocked = number == 1 && dimension == 5;

                // With no saved progress, only level 1 of the 5×5 set is unlocked; otherwise the
                // row's unlock state decides.
                bool unlocked = SaveData.Count == 0 ? tutorialUnlocked : rowUnlocked;
                // The shade alternates along a row and flips on each row: at i = 0, j = 1 is light
                // and j = 2 is dark.
                bool color = (i + j - 1) % 2 != 0;

                GameObject go = LSButtonsInScene[0].gameObject;
                go.GetComponent<RectTransform>().localPosition = positions[number - 1];
                go.name = number.ToString();
                go.GetComponent<NewLevelSelectButton>().SetupButton(number, color, unlocked);
                go.GetComponent<NewLevelSelectButton>().AnimateButton();
                LSButtonsInScene.RemoveAt(0);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
    void displayButtons()
    {
        for (int i = 0; i < rowsTotal; i++)
        {
            for (int j = 1; j <= levelsPerRow; j++)
            {
                int number = i * levelsPerRow + j;

                bool color = (i + j - 1) % 2 != 0;

                GameObject go = LSButtonsInScene[0].gameObject;
                go.GetComponent<NewLevelSelectButton>().SetupButton(number, color, true);
                LSButtonsInScene.RemoveAt(0);
            }
        }
    }
}
