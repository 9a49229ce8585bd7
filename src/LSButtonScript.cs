/*
 * Chooses the Image's sprite for board sizes 5, 6 and 7 from LevelManager.CurrentDimension; any
 * other size leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LSButtonScript : MonoBehaviour
{
    public Sprite five;
    public Sprite six;
    public Sprite seven;
    Image myImage;

    void Start()
    {
        myImage = GetComponent<Image>();
        switch (LevelManager.CurrentDimension)
        {
            case 5:
                myImage.sprite = five;
                break;
            case 6:
                myImage.sprite = six;
                break;
            case 7:
                myImage.sprite = seven;
                break;
        }
    }
}
