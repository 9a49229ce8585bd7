/*
 * Controls one level button in the 2D list. Setup must run first: it caches the Button and its
 * colours, finds the level's Id, sets Completed if a saved CompletedLevel has that Id, and applies
 * the completed or unlocked colours. Start adds a listener that loads the level, and OnDestroy
 * removes that same delegate. Enabled turns the star image and the button's interactivity on or
 * off together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

    public Text textLevelNumber;
    public Image uiImageStar;
    public Sprite imgGold, imgPlatinum, imgGreen;
    public Color colorCompletedNormal, colorCompletedHighlight, colorCompletedPress, colorCompletedText;
    public Color colorUnlockedNormal, colorUnlockedHighlight, colorUnlockedPress, colorUnlockedText;
    public Color colorLockedText;

    private int _levelNumber;
    private int _levelID;
    private LevelSaveManager _levelSaveManager;
    private Button _button;
    private ColorBlock _colorBlock;
    private UnityEngine.Events.UnityAction _loadLevel;

    public bool Completed { get; private set; }
    public bool Enabled
    {
        get
        {
            return _button.interactable;
        }
        set
        {
            uiImageStar.enabled = value;
            _button.interactable = value;            
        }
    }

    void Start()
    {
        _loadLevel = () => { LevelManager.loadLevel(_levelNumber); };
        _button.onClick.AddListener(_loadLevel);
    }

	public void Setup(ref LevelSaveManager lsm, int levelNumber)
    {
        _button = GetComponent<Button>();
        // ColorBlock is a struct, so this is a copy. The scheme methods write to it and then
        // assign it back to _button.colors.
        _colorBlock = _button.colors;

        _levelNumber = levelNumber;
        textLevelNumber.text = _levelNumber.ToString();

        // The level number is used as the index itself; for example, level 13 reads Levels[13].
        _levelID = (lsm.Levels[levelNumber]).Id;

        if (SaveData.Count > 0)
        {
            // The first matching Id marks the level completed and returns, so duplicate save
            // entries do not matter.
            foreach (CompletedLevel i in SaveData.SavedData)
            {
                if (i.Id == _levelID)
                {
                    Completed = true;
                    ColorSchemeCompleted();
                    return;
                }
            }
        }
        Completed = false;
        ColorSchemeUnlocked();
    }

    void OnDestroy()
    {
        // Removes the same delegate instance that Start added.
        _button.onClick.RemoveListener(_loadLevel);
    }

    public void ColorSchemeUnlocked()
    {
        _colorBlock.normalColor = colorUnlockedNormal;
        _colorBlock.highlightedColor = colorUnlockedHighlight;
        _colorBlock.pressedColor = colorUnlockedPress;
        textLevelNumber.color = colorUnlockedText;
        _button.colors = _colorBlock;
    }

    public void ColorSchemeCompleted()
    {
        _colorBlock.normalColor = colorCompletedNormal;
        _colorBlock.highlightedColor = colorCompletedHighlight;
        _colorBlock.pressedColor = colorCompletedPress;
        textLevelNumber.color = colorCompletedText;
        _button.colors = _colorBlock;
    }

    public void ColorSchemeLocked()
    {
        // Only the text colour changes; the button keeps whichever colours Setup applied.
        textLevelNumber.color = colorLockedText;
    }
}
