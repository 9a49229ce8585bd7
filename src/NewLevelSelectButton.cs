/*
 * Styles one level-select button and runs its entrance animation. SetupButton chooses a material
 * and a child Text color from the checkerboard shade, the unlocked flag and
 * LevelManager.LevelCompleted. Locked buttons get the same material whatever their shade.
 * AnimateButton tweens the button forward, and when the tween ends it turns on raycasting for the
 * child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewLevelSelectButton : MonoBehaviour
{
    /// <summary>
    /// The level number, starting at 1, that clickComplete passes to LevelManager.loadLevel.
    /// </summary>
    int _number;
    public Material matDarkUnlocked, matDarkUnlockedCompleted, matLightUnlocked, matLightUnlockedCompleted, matLocked;
    public Color colorDark, colorLight, colorLocked;
    void Start()
    {

    }
    void Update()
    {
    }
    public void SetupButton(int number, bool dark, bool unlocked)
    {
        _number = number;
        // LevelCompleted reads index number - 1, so number must lie between 1 and the loaded level
        // count.
        bool completed = LevelManager.LevelCompleted(number);
        if (dark)
        {
            if (unlocked)
            {
                if (completed)
                {
                    GetComponent<Renderer>().material = matDarkUnlockedCompleted;
                    // A completed button's text takes the color of the opposite shade, while an
                    // uncompleted one uses colorLocked.
                    transform.GetChild(0).GetComponent<Text>().color = colorLight;
                }
                else
                {
                    GetComponent<Renderer>().material = matDarkUnlocked;
                    transform.GetChild(0).GetComponent<Text>().color = colorLocked;
                }

            }
            else
            {
                GetComponent<Renderer>().material = matLocked;
                transform.GetChild(0).GetComponent<Text>().color = colorLocked;
            }
        }
        else
        {
            if (unlocked)
            {
                if (completed)
                {
                    GetComponent<Renderer>().material = matLightUnlockedCompleted;
                    transform.GetChild(0).GetComponent<Text>().color = colorDark;
                }
                else
                {
                    GetComponent<Renderer>().material = matLightUnlocked;
                    transform.GetChild(0).GetComponent<Text>().color = colorLocked;
                }

            }
            else
            {
                GetComponent<Renderer>().material = matLocked;
                transform.GetChild(0).GetComponent<Text>().color = colorLocked;
            }
        }
    }
    public void AnimateButton()
    {
        // Only z changes, to -0.5, over one second with an overshooting ease-out.
        LeanTween.move(gameObject, new Vector3(transform.position.x, transform.position.y, -0.5f), 1).setEase(LeanTweenType.easeOutBack).setOnComplete(AnimationComplete);
    }
    void AnimationComplete()
    {
        transform.GetChild(0).GetComponent<Text>().raycastTarget = true;
    }
    void clickComplete()
    {
        LevelManager.loadLevel(_number);

    }
}
