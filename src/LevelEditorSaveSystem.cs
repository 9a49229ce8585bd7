using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor controls for choosing a level to load. The load and save buttons stay disabled until a
/// valid level is selected.
/// </summary>
public class LevelEditorSaveSystem : MonoBehaviour
{
    public Button buttonLoadChosenLevel;
    public Button buttonSaveLevel;
    public Text textfieldLevelIndexPrompt;
    public Text textfieldLevelIndex;

    private LevelSaveManager _levelsCurrentlyLoaded;
    private string _currentLevelDimension;
    private int _currentLevelIndex;

    void Start()
    {
        textfieldLevelIndex.enabled = false;
        buttonLoadChosenLevel.interactable = false;
        buttonSaveLevel.interactable = false;
        // The levels of the size chosen before the editor opened, until the size dropdown changes.
        _currentLevelDimension = LevelManager.CurrentDimension.ToString();
        LoadLevels();
    }

    void LoadLevels()
    {
        _levelsCurrentlyLoaded = LevelSaveManager.LoadGameLevels("Levels-" + _currentLevelDimension + "x" + _currentLevelDimension);
    }

    public void buttonSaveLevelChanges()
    {

    }

    public void UpdateDimensions(Dropdown dropdown)
    {
        // Keeps the dropdown's option text, such as a size label, as the current dimension.
        _currentLevelDimension = dropdown.options[dropdown.value].text;
        LoadLevels();
    }

    public void SelectLevel(Text t)
    {
        // The typed number counts from 1 while stored levels count from 0. A field that is not a
        // number reads as 0, which no level has.
        int.TryParse(t.text, out _currentLevelIndex);
        _currentLevelIndex -= 1;
        if (_currentLevelIndex > -1 && _currentLevelIndex < _levelsCurrentlyLoaded.Levels.Count) //Makeshift way to know that a level can be loaded here, could be done much better
        {
            buttonLoadChosenLevel.interactable = true;
        }
        else
        {
            buttonLoadChosenLevel.interactable = false;
        }
    }
}
