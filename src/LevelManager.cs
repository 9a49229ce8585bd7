using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelManager : MonoBehaviour
{
    public static LevelSaveManager LoadedGameLevels { get; private set; }
    public static string LastScene { get; private set; }
    public static int TotalRowsAvailable { get; private set; } 
    public static int TotalRows { get; private set; }
    public static int TotalLevelsCompleted { get; private set; } 
    public static int LoadedGameLevelCount { get; private set; }
    public Text heartsDisplay;
    /// <summary>
    /// Level numbers start at 1, because entry 0 of the loaded collection is not counted as a
    /// level.
    /// </summary>
    public static int CurrentIndex { get { return _currentIndex; } private set { _currentIndex = value; } }
    static int _currentIndex = 1;
    static int _currentDimension;
    public static int CurrentDimension
    {
        get { return _currentDimension; }
        set
        {
            LevelSaveManager sizeLevels = new LevelSaveManager();
            switch (value)
            {
                case 5:
                    sizeLevels = _Loaded5x5Levels;
                    break;
                case 6:
                    sizeLevels = _Loaded6x6Levels;
                    break;
                case 7:
                    sizeLevels = _Loaded7x7Levels;
                    break;
                default: break;
            }
            // An unknown size leaves the blank collection in place, and a size whose file failed
            // to load leaves the collection as null; either way the previous collection stays.
            if (sizeLevels != null)
            {
                // The collection is swapped only when the size changes or nothing is loaded yet,
                // but completion is recounted on every set.
                if (_currentDimension != value || LoadedGameLevels == null)
                {
                    LoadedGameLevels = sizeLevels;
                    // Levels[0] is left out of the count, so playable levels are numbered 1 to
                    // Levels.Count - 1; a file of 11 entries gives a count of 10.
                    LoadedGameLevelCount = LoadedGameLevels.Levels.Count - 1;
                    _currentDimension = value;
                }
            }
            UpdateCompletedLevels();
        }
    }
    static bool[] _completedLevels;
    public static float nextRowRequirement = 0.01f; //The percentage requirement to unlocked the next row
    [Range(0, 1)]
    public float setNextRowRequirement = 0.01f; //The percentage requirement to unlocked the next row
    [Range(7, 10)]
    public int setLevelsPerRow; //How many levels are on one row
    public static int levelsPerRow = 10; //How many levels are on one row

    //Total number of rows available to player, unlocked by beating a certain percentage of available levels per row
    static int _totalRows;

    static LevelSaveManager _Loaded5x5Levels, _Loaded6x6Levels, _Loaded7x7Levels;

    void Start()
    {

        // The size collections are loaded once, in the preload scene, and the static fields keep
        // them across later scene loads.
        if (SceneManager.GetActiveScene().name == "preload" && LoadedGameLevels == null)
        {
            LastScene = SceneManager.GetActiveScene().name;
            SaveData.SaveDataLoad();
            nextRowRequirement = setNextRowRequirement;
            levelsPerRow = setLevelsPerRow;
       
        LoadedGameLevels = new LevelSaveManager();
        _Loaded5x5Levels = new LevelSaveManager();
        _Loaded6x6Levels = new LevelSaveManager();
        _Loaded7x7Levels = new LevelSaveManager();
        // LoadGameLevels returns null when the resource is missing, which overwrites the blank
        // collections made just above.
        _Loaded5x5Levels = LevelSaveManager.LoadGameLevels("Levels-5x5");
        _Loaded6x6Levels = LevelSaveManager.LoadGameLevels("Levels-6x6");
        _Loaded7x7Levels = LevelSaveManager.LoadGameLevels("Levels-7x7");
        }
        else //If not the preload scene
        {

            updateHeartsDisplay();
        }



    }
    void Update()
    {

    }
    public void updateHeartsDisplay()
    {
        heartsDisplay.text = SaveData.PlayersProgress.HeartsEarned.ToString();

    }
    public void updateSize(int size)//invoked by button in UI, updates current size
    {
        CurrentDimension = size;
    }
    public void updateIndex(int index)//invoked by button in UI, updates current level index
    {
        CurrentIndex = index;
    }
    /// <summary>
    /// Load level from inputted index, sets index
    /// </summary>
    /// <param name="index">index to update Current Index</param>
    public static void loadLevel(int index)
    {
        LastScene = SceneManager.GetActiveScene().name;
        CurrentIndex = index;
        SceneManager.LoadScene("level");
    }
    /// <summary>
    /// Load the next level in the loaded file
    /// </summary>
    public void loadNextLevel() //retrieves the next puzzle
    {
        // Moves on only while a following entry exists in the collection LevelCreation loaded.
        if (GetComponent<LevelCreation>().loadedLevels.Levels.Count > CurrentIndex + 1)
        {
            CurrentIndex++;
            LastScene = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene("level");
        }
    }
    /// <summary>
    /// Button method, returns to level select.
    /// </summary>
    public void loadLevelSelect()
    {
        LastScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("levelSelect3D");
    }
    /// <summary>
    /// Used for level select dropdowns
    /// </summary>
    /// <param name="drop">Dropdown passed by button</param>
    public void updateSizeDropdown(Dropdown drop)
    {
        CurrentDimension = Convert.ToInt32(drop.options[drop.value].text);
        GetComponent<LevelCreation>().loadedLevels = LevelSaveManager.LoadGameLevels("Levels-" + CurrentDimension + "x" + CurrentDimension);//loads the generated file
        loadIndexDropdown(GameObject.Find("IndexDrop").GetComponent<Dropdown>());//once size is updated, path updates as well as index displayed
    }
    /// <summary>
    /// Used for level select dropdowns
    /// </summary>
    /// <param name="drop">Dropdown passed by button</param>
    public void updateIndexDropdown(Dropdown drop)
    {
        CurrentIndex = Convert.ToInt32(drop.options[drop.value].text);
    }
    /// <summary>
    /// Loads the index dropdown depending on dimensions
    /// </summary>
    /// <param name="drop">Dropdown passed by button</param>
    public void loadIndexDropdown(Dropdown drop)//intern method for updateSizeDropdown
    {
        GetComponent<LevelCreation>().loadedLevels = LevelSaveManager.LoadGameLevels("Levels-" + CurrentDimension + "x" + CurrentDimension);//loads the generated file
        drop.options.Clear();//clears the list
        // Count - 1 options labelled 1 and up, matching the count that skips entry 0.
        for (int i = 0; i < GetComponent<LevelCreation>().loadedLevels.Levels.Count - 1; i++) //adds the number of indexes to the dropdown list
        {
            drop.options.Add(new Dropdown.OptionData((i + 1).ToString()));//sets text to string of 'i' (index)
            drop.options[i].text = (i + 1).ToString();//updates for visibility
        }
    }
    /// <summary>
    /// Loads the next level that is not on the list of completed levels in SaveData
    /// Returns to level select if all in an array are completed
    /// </summary>
    public void NextUncompletedLevel()
    {
        if (LoadedGameLevels != null)
        {
            // With no saved completions the search starts from 0, so the first increment lands on
            // level 1.
            if (SaveData.Count == 0)
            {
                CurrentIndex = 0;
            }
            // This makes at most LoadedGameLevelCount - 1 steps, wrapping to 1 past the last level
            // or past the end of the unlocked rows; with 3 unlocked rows of 10 it wraps after 30.
            for (int i = 0; i < LoadedGameLevelCount - 1; i++)
            {
                CurrentIndex++;
                if (CurrentIndex > LoadedGameLevelCount ||
                   CurrentIndex > TotalRowsAvailable * levelsPerRow)
                {
                    CurrentIndex = 1;
                }
                // _completedLevels is zero-based while CurrentIndex is one-based, hence the - 1.
                if (!_completedLevels[CurrentIndex - 1])
                {
                    LastScene = SceneManager.GetActiveScene().name;
                    SceneManager.LoadScene("level");
                    return;
                }
            }
            // Every level checked was already completed, so the player goes back to level select.
            LastScene = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene("levelSelect3D");
        }
    }
    /// <summary>
    /// Used at start of scene and in other methods to update the array of completed levels
    /// </summary>
    public static void UpdateCompletedLevels()
    {
        // The array is rebuilt at the current count even when nothing is loaded, so LevelCompleted
        // stays within bounds for 1 to LoadedGameLevelCount.
        _completedLevels = new bool[LoadedGameLevelCount];
        TotalLevelsCompleted = 0;
        if (LoadedGameLevels != null)
        {
            if (SaveData.SavedData != null && SaveData.Count > 0)
            {
                // Levels[i] is read for i from 1 to LoadedGameLevelCount, skipping entry 0 to
                // match the numbering.
                for (int i = 1; i < LoadedGameLevelCount + 1; i++)
                {
                    _completedLevels[i - 1] = false;
                    // A level counts as completed if any saved entry has its Id and Dimension, so
                    // duplicate save entries still count it once.
                    foreach (CompletedLevel cl in SaveData.SavedData)
                    {
                        if (cl.Id == LoadedGameLevels.Levels[i].Id && cl.Dimension == LoadedGameLevels.Levels[i].Dimension)
                        {
                            _completedLevels[i - 1] = true;
                            TotalLevelsCompleted++;
                            break;
                        }
                    }
                }
            }

        }
        FindHighestRowUnlocked();
    }
    /// <summary>
    /// Used on UpdateCompletedLevels to determine the rows unlocked
    /// </summary>
    static void FindHighestRowUnlocked()
    {
        // Example: 25 levels with 10 per row gives 3 rows.
        TotalRows = Mathf.CeilToInt((float)LoadedGameLevelCount / levelsPerRow);
        // With no save data only the first row is open.
        if (SaveData.SavedData == null || SaveData.Count == 0)
        {
            TotalRowsAvailable = 1;
            return;
        }
        // Rows are checked in order; the first row whose completed share is below
        // nextRowRequirement becomes the last unlocked row.
        for (int i = 0; i < TotalRows - 1; i++)
        {
            int ctr = 0;
            int iterations = i == TotalRows - 1 && LoadedGameLevelCount % levelsPerRow != 0 ? LoadedGameLevelCount % levelsPerRow : levelsPerRow;
            for (int j = 0; j < iterations; j++)
            {
                if (_completedLevels[i * levelsPerRow + j]) ctr++;
                if (j == levelsPerRow-1)
                {
                    // Example: 1 of 10 completed is 0.1, which meets a requirement of 0.01.
                    if ((float)ctr / levelsPerRow >= nextRowRequirement)
                    {
                        continue;
                    }

                    TotalRowsAvailable = i + 1;
                    
                    return;
                }
            }
        }
        // Reached when every checked row meets the requirement, so all rows are open.
        TotalRowsAvailable = TotalRows;
    }

    /// <summary>
    /// Returns whether the level with the given number has been completed
    /// </summary>
    /// <param name="levelNumber">Level number, starting at 1</param>
    public static bool LevelCompleted(int levelNumber)
    {
        return _completedLevels[levelNumber-1];
    }

}
