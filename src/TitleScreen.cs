/*
 * Opens an external survey page in the system browser when TakeTheSurvey is called.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
    public void TakeTheSurvey()
    {
        Application.OpenURL("https://www.surveymonkey.com/r/SURVEY_ID");
    }
}
