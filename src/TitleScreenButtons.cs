/*
 * Sets up the board-size buttons on the title screen when it starts. The 5x5 button is always on.
 * The 6x6 and 7x7 buttons, along with their text colours, are turned on or off depending on
 * whether any save data exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenButtons : MonoBehaviour
{
    public bounceButton button5x5, button6x6, button7x7;
    public Text text5x5, text6x6, text7x7;
    public Color colorTextEnabled, colorTextDisabled;


    void Start()
    {
        // Always enable 5x5.
        button5x5.enabled = true;
        text5x5.color = colorTextEnabled;

        // With no saved levels, only 5x5 stays on.
        if(SaveData.Count == 0)
        {
            button6x6.enabled = false;
            button7x7.enabled = false;
            text6x6.color = colorTextDisabled;
            text7x7.color = colorTextDisabled;
        }
        else
        {
            button6x6.enabled = true;
            button7x7.enabled = true;
            text6x6.color = colorTextEnabled;
            text7x7.color = colorTextEnabled;
        }
    }
}
