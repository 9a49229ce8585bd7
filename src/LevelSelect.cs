/*
 * Builds the scrollable 2D level list for the current board size. Start reads the levels per row
 * and the unlock threshold from LevelManager, then SetDimension loads the current dimension and
 * levels and calls GenerateLevelSelect. That method creates one row prefab per row, in order. Each
 * row after the first unlocks only when the previous row's completed fraction reaches the
 * threshold. Finally it sizes the container to fit the rows, scrolls to the top and fills in the
 * title and the percentage text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{

    public Text textTitle;
    public Text textPercentageComplete;
    public Text textDebug1, textDebug2, textDebug3, textDebug4, textDebug5, textDebug6, textDebug7, textDebug8, textDebug9, textDebug10;

    public GameObject prefabLevelSelectRow;
    public ScrollRect scrollRect;
    public Transform transformRowContainer;

    public int levelsPerRow = 10;
    public float percentageRequiredForNextRow = 0.8f;

    public int _dimension;
    private LevelSaveManager _levels;
    private List<LevelSelectRow> _rows;

    public void SetDimension(int dimension)
    {
        _dimension = LevelManager.CurrentDimension;
        _levels = LevelManager.LoadedGameLevels;
        GenerateLevelSelect();
    }

    private void GenerateLevelSelect()
    {
        _rows = new List<LevelSelectRow>();
        int levelCount = LevelManager.LoadedGameLevelCount;
        int rows = LevelManager.TotalRows;
        int rowsCompleted = LevelManager.TotalLevelsCompleted;
        int currentLevels;
        float rowHeight = 1f;
        bool rowUnlocked = true;
        RectTransform containerRectTransform = transformRowContainer.GetComponent<RectTransform>();
        RectOffset rowPadding = transformRowContainer.GetComponent<VerticalLayoutGroup>().padding;

        for (int i = 0; i < rows; i++)
        {
            GameObject rowObject = Instantiate(prefabLevelSelectRow);
            rowObject.name = "Level Select Row " + i;
            Transform rowTransform = rowObject.transform;
            LevelSelectRow rowScript = rowObject.GetComponent<LevelSelectRow>();
            // The last row holds the remainder. With 45 levels at 10 per row there are 5 rows:
            // rows 0 to 3 hold 10 and row 4 holds 5. With 50 levels the remainder is 0, so the
            // last row holds 10.
            currentLevels = (i == (rows - 1) && (levelCount % levelsPerRow) != 0) ? levelCount % levelsPerRow : levelsPerRow;
            // For row 0 the list is still empty, so the else branch unlocks it. Later rows check
            // row i-1: 8 of 10 completed gives 0.8, which meets a 0.8 threshold.
            if (i >= 1 || _rows.Count >= 1)
            {
                if(((float)_rows[i - 1].NumberOfCompletedLevels()/levelsPerRow) >= percentageRequiredForNextRow)
                {
                    rowUnlocked = true;
                }
                else
                {
                    rowUnlocked = false;
                }
            }
            else
            {
                rowUnlocked = true;
            }

            // Passing false keeps the prefab's local layout values instead of its world position.
            rowTransform.SetParent(transformRowContainer, false);
            rowScript.SetupLevels(i, currentLevels, rowUnlocked, ref _levels);
            // The final height calculation uses only the last row's preferred height, so every row
            // is taken to be the same height.
            rowHeight = rowObject.GetComponent<LayoutElement>().preferredHeight;
            _rows.Add(rowScript);
        }
        // Height is top plus bottom padding, plus spacing between rows, plus all the row heights.
        // For example, padding 10 and 10, spacing 5 and 3 rows of 100 give 20 + 10 + 300 = 330.
        containerRectTransform.sizeDelta = new Vector2(containerRectTransform.sizeDelta.x, rowPadding.bottom + rowPadding.top + (rows - 1) * (transformRowContainer.GetComponent<VerticalLayoutGroup>().spacing) + rows * rowHeight);
        // A vertical normalized position of 1 puts the view at the top of the list.
        scrollRect.verticalNormalizedPosition = 1;
        // Completed levels are divided by the total level count; 12 of 50 shows "24%".
        textPercentageComplete.text = (100f * ((float)rowsCompleted / levelCount)).ToString() + "%";
        textTitle.text = _dimension + "x" + _dimension + " Level Select";
    }

    public void Start()
    {
        percentageRequiredForNextRow = LevelManager.nextRowRequirement;
        levelsPerRow = LevelManager.levelsPerRow;
        SetDimension(LevelManager.CurrentDimension);
    }
}
