/*
 * Sets the attached RectTransform's scale once at Start, using a fixed scale for
 * LevelManager.CurrentDimension.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSceneButtonScript : MonoBehaviour
{
    void Start()
    {

        //Sets size of button
        if (LevelManager.CurrentDimension == 5)
        {
            // Only dimensions 5, 6 and 7 have a scale here; any other value leaves the scale
            // unchanged.
            GetComponent<RectTransform>().localScale = new Vector3(.000335f, 0.00034f, .0005f);
        }
        if (LevelManager.CurrentDimension == 6)
        {
            GetComponent<RectTransform>().localScale = new Vector3(0.0003815f, 0.00039f, .0005f);
        }
        if (LevelManager.CurrentDimension == 7)
        {
            GetComponent<RectTransform>().localScale = new Vector3(0.000428f, 0.00044f, .0005f);
        }


    }
    void Update()
    {

    }
}
