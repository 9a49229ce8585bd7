/*
 * Shows the board size as text, such as "5 x 5", at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LSHeader : MonoBehaviour
{

    void Start()
    {
        GetComponent<Text>().text = LevelManager.CurrentDimension + " x " + LevelManager.CurrentDimension;
    }

    void Update()
    {

    }
}
