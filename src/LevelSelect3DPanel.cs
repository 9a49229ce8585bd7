/*
 * Lays out the level grid for the 3D level select. Start builds one grid position per slot in
 * row-major order and starts DisplayButtonsTimedInScene. That coroutine takes pre-placed buttons
 * from the front of _LSButtonsInScene, places and sets up one per level, and waits 0.1 seconds
 * after each row so the rows appear in turn. The Generate methods build the same grid from
 * prefabButton instances instead. Levels are numbered from 1 as row times levelsPerRow plus
 * column. A row is unlocked when its 1-based index is no more than TotalRowsAvailable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelect3DPanel : MonoBehaviour
{
    public Vector3 originXYZ;
    public GameObject prefabButton;
    /// <summary>
    /// Entries are used up from the front, so the list needs at least TotalRows times levelsPerRow
    /// buttons.
    /// </summary>
    public List<NewLevelSelectButton> _LSButtonsInScene;
    /// <summary>
    /// These properties read LevelManager on each access, so they always show its current state.
    /// </summary>
    private List<Level> _Levels { get { return LevelManager.LoadedGameLevels.Levels; } }
    private List<Vector3> _positions;
    private List<LevelSelect3DButton> _LSButtons;
    private int _levelCount { get { return LevelManager.LoadedGameLevelCount; } }
    private int _dimension { get { return LevelManager.CurrentDimension; } }
    private int _rowsTotal { get { return LevelManager.TotalRows; } }
    private int _rowsAvailable { get { return LevelManager.TotalRowsAvailable; } }
    private int _levelsPerRow { get { return LevelManager.levelsPerRow; } }
    private bool _frameDependantButtons;
    private float _xSpace, _ySpace;
    private float _delayButtonSpawnTime;
    public float DelaySpawnButton = 0.01f;

    void Start()
    {
        LevelManager.CurrentDimension = LevelManager.CurrentDimension;
        Positions();
        StartCoroutine("DisplayButtonsTimedInScene");
    }

    void Update()
    {

    }


    private void DeterminePositions()
    {
        _positions = new List<Vector3>();

        // Columns fill one unit across, and rows are always 0.1 apart. With 10 per row, row 2
        // column 3 sits at the origin plus (0.3, -0.2).
        _xSpace = 1f / _levelsPerRow;
        _ySpace = 1f / 10;

        for (int i = 0; i < _rowsTotal; i++)
        {
            for (int j = 0; j < _levelsPerRow; j++)
            {
                Vector3 pos = new Vector3(originXYZ.x + (j * _xSpace), originXYZ.y - (_ySpace * i), originXYZ.z);
                _positions.Add(pos);
            }
        }
    }

    private void Positions()
    {
        _positions = new List<Vector3>();

        for (int i = 0; i < _rowsTotal; i++)
        {
            for (int j = 0; j < _levelsPerRow; j++)
            {
                // On the unit grid, row 2 column 3 is at (3, -2, 0). Index row times levelsPerRow
                // plus column equals the level number minus 1.
                Vector3 pos = new Vector3(j, -i, 0);
                _positions.Add(pos);
            }
        }
    }

    private void GenerateButtonsFrameDependant()
    {
        _LSButtons = new List<LevelSelect3DButton>();

        for (int i = 0; i < _rowsTotal; i++)
        {
            // With 2 rows available, rows 0 and 1 are unlocked and row 2 is locked.
            bool rowUnlocked = (i + 1) <= _rowsAvailable;
            Debug.Log("Row " + (i + 1) + " is unlocked: " + rowUnlocked);

            for (int j = 1; j <= _levelsPerRow; j++)
            {
                // Row 1, column 3 at 10 per row gives level 13, which uses _positions[12].
                int number = i * _levelsPerRow + j;
                bool tutorialUnlocked = number == 1 && _dimension == 5;
                // With no save data, only level 1 of the 5x5 board passes true. Otherwise the
                // row's availability is used.
                bool unlocked = SaveData.Count == 0 ? tutorialUnlocked : rowUnlocked;
                // A checkerboard pattern: row 0 starts with false and alternates, and row 1 starts
                // with true.
                bool color = ((i + j - 1) % 2) != 0;

                GameObject go = Instantiate(prefabButton);
                // The world position is kept when parenting, and the local position is then set
                // directly on the next line.
                go.transform.SetParent(transform, true);
                go.transform.localPosition = _positions[number - 1];
                go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                go.name = number.ToString();
                go.transform.localScale = new Vector3(0.1f, 0.1f, 0.3f);
                LevelSelect3DButton script = go.GetComponent<LevelSelect3DButton>();
                script.SetupButton(number, color, unlocked);
                _LSButtons.Add(script);
            }
        }
        // Records that the buttons were built by this method and kept in _LSButtons.
        _frameDependantButtons = true;
    }

    private void GenerateButtons()
    {
        for (int i = 0; i < _rowsTotal; i++)
        {
            bool rowUnlocked = (i + 1) <= _rowsAvailable;
            Debug.Log("Row " + (i + 1) + " is unlocked: " + rowUnlocked);

            for (int j = 1; j <= _levelsPerRow; j++)
            {
                int number = i * _levelsPerRow + j;
                bool tutorialUnlocked = number == 1 && _dimension == 5;
                bool unlocked = SaveData.Count == 0 ? tutorialUnlocked : rowUnlocked;
                bool color = ((i + j - 1) % 2) != 0;

                GameObject go = Instantiate(prefabButton);
                go.transform.SetParent(transform, true);
                go.transform.localPosition = _positions[number - 1];
                go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                go.name = number.ToString();
                go.transform.localScale = new Vector3(0.1f, 0.1f, 0.3f);

                go.GetComponent<LevelSelect3DButton>().SetupButton(number, color, unlocked);
                // Every button starts its tween as soon as it is made, so the whole grid animates
                // at once.
                go.GetComponent<LevelSelect3DButton>().AnimateButton();
            }
        }
    }

    IEnumerator GenerateButtonsTimed()
    {
        for (int i = 0; i < _rowsTotal; i++)
        {
            bool rowUnlocked = (i + 1) <= _rowsAvailable;
            for (int j = 1; j <= _levelsPerRow; j++)
            {
                int number = i * _levelsPerRow + j;
                bool tutorialUnlocked = number == 1 && _dimension == 5;
                bool unlocked = SaveData.Count == 0 ? tutorialUnlocked : rowUnlocked;
                bool color = ((i + j - 1) % 2) != 0;

                GameObject go = Instantiate(prefabButton);
                go.transform.SetParent(transform, true);
                go.transform.localPosition = _positions[number - 1];
                go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                go.name = number.ToString();
                go.transform.localScale = new Vector3(0.1f, 0.1f, 0.3f);

                go.GetComponent<LevelSelect3DButton>().SetupButton(number, color, unlocked);
                go.GetComponent<LevelSelect3DButton>().AnimateButton();          
            }
            // The pause comes after each full row, so the rows start their tweens 0.1 seconds
            // apart.
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator DisplayButtonsTimedInScene()
    {
        for (int i = 0; i < _rowsTotal; i++)
        {
            bool rowUnlocked = (i + 1) <= _rowsAvailable;
            for (int j = 1; j <= _levelsPerRow; j++)
            {
                int number = i * _levelsPerRow + j;
                bool tutorialUnlocked = number == 1 && _dimension == 5;
                bool unlocked = SaveData.Count == 0 ? tutorialUnlocked : rowUnlocked;
                bool color = ((i + j - 1) % 2) != 0;

                // Index 0 is taken each time and then removed, so buttons are used in list order.
                GameObject go = _LSButtonsInScene[0].gameObject;
                go.GetComponent<RectTransform>().localPosition = _positions[number - 1];
                // Each button is tilted 8.5 degrees about x.
                go.transform.localRotation = Quaternion.Euler(8.5f, 0f, 0f);
                go.name = number.ToString();

                go.GetComponent<NewLevelSelectButton>().SetupButton(number, color, unlocked);
                go.GetComponent<NewLevelSelectButton>().AnimateButton();

                _LSButtonsInScene.RemoveAt(0);

                // Parenting comes after the position is set and keeps the world position, so the
                // localPosition set above is relative to the object's earlier parent.
                go.transform.SetParent(transform, true);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
