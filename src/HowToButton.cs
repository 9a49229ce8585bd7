/*
 * Slides a pair of panels into view and back out when the button is pressed, and makes the button
 * pulse on a first visit. Start caches the button's fill (child 0), its label (child 1) and the
 * panels' two children. toggle alternates between In and Out according to tog and swaps the label
 * text. Out's tween callback deactivates the panels once they have left.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToButton : MonoBehaviour
{
    public GameObject panels;
    public Color selected;
    Color notSelected;

    GameObject leftPanel, rightPanel;
    Text text;
    Image fill;

    bool tog;
    
    /// <summary>
    /// True only when no hearts are earned and the previous scene was "preload". The first toggle
    /// clears it, which ends the pulse in Update.
    /// </summary>
    bool firstTime;

    void Start()
    {
        tog = false;
        text = transform.GetChild(1).gameObject.GetComponent<Text>();
        fill = transform.GetChild(0).gameObject.GetComponent<Image>();
        // The fill's starting color is kept so Out can restore it after In turns the fill to
        // selected.
        notSelected = transform.GetChild(0).GetComponent<Image>().color;
        leftPanel = panels.transform.GetChild(0).gameObject;
        rightPanel = panels.transform.GetChild(1).gameObject;

        if(SaveData.PlayersProgress.HeartsEarned == 0 && LevelManager.LastScene == "preload")
        {
            firstTime = true;
        }
        else
        {
            firstTime = false;
        }

    }

    void Update()
    {
        if (firstTime)
        {
            // Color.Lerp clamps t, so while the sine is negative both colors rest at their start
            // values. The cycle repeats every π seconds, with text and fill always in opposite
            // colors.
            text.color = Color.Lerp(Color.white, Color.black, Mathf.Sin(Time.time * 2));
            fill.color = Color.Lerp(Color.black, Color.white, Mathf.Sin(Time.time * 2));
        }
    }

    public void toggle()
    {
        if (tog)
        {
            Out();
            tog = false;
            text.text = "how to";
        }
        else
        {
            In();
            tog = true;
            text.text = "back";
        }

        text.color = Color.white;
        firstTime = false;
    }

    void In()
    {
        panels.transform.SetAsLastSibling();
        // The button is moved last so it is drawn above the panels it has just raised.
        transform.SetAsLastSibling();
        transform.GetChild(0).GetComponent<Image>().color = selected;
        // Activated before the tweens start so the movement is visible; a slide-out still under
        // way is stopped, so its end cannot hide the panels again.
        panels.SetActive(true);
        LeanTween.cancel(leftPanel);
        LeanTween.cancel(rightPanel);
        LeanTween.moveX(leftPanel.GetComponent<RectTransform>(), -172.25f, .4f).setEase(LeanTweenType.easeOutCirc);
        LeanTween.moveX(rightPanel.GetComponent<RectTransform>(), 265, .4f).setEase(LeanTweenType.easeOutCirc);
    }

    void Out()
    {
        transform.GetChild(0).GetComponent<Image>().color = notSelected;
        LeanTween.moveX(leftPanel.GetComponent<RectTransform>(), -750, .3f);
        // Both tweens last 0.3 s, so this one callback hides the panels after both have finished.
        LeanTween.moveX(rightPanel.GetComponent<RectTransform>(), 625, .3f).setOnComplete(helperOut);
    }

    void helperOut()
    {
        panels.SetActive(false);
    }
}
