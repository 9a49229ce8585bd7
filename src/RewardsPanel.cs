/*
 * Loops a rewards preview. Update counts down intervalReward, and each tick UpdateReward adds 5 to
 * the heart counter, colours the current reward image and moves to the next image. After the last
 * image, the index wraps and the colour index advances. When the colour wraps back to 0, Reset
 * clears the counter, shows all images and hides the question marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardsPanel : MonoBehaviour
{
    public Color colorInitial;
    public Color[] colorsRewarded;
    public Image[] imagesRewards;
    public Sprite spriteRook, spriteRookGradient;
    public Text textHeart;
    public GameObject goRookAndTiles, goQuestionmarks;
    public float intervalReward;

    private float _intervalLeft;
    private int _currentImage, _currentColor, _currentHeartValue;
    public GameObject[] questionMarks;

    void Start ()
    {
        _currentColor = _currentImage = _currentHeartValue = 0;
        _intervalLeft = intervalReward;
        Reset();
	}
	
	void Update ()
    {
        _intervalLeft -= Time.deltaTime;

        if(_intervalLeft <= 0f)
        {
            UpdateReward();
        }
	}

    private void UpdateReward()
    {
        _currentHeartValue += 5;
        if (_currentImage >= imagesRewards.Length)
        {
            _currentImage = 0;
            _currentColor = ((_currentColor + 1) >= colorsRewarded.Length ? 0 : _currentColor + 1);
            if (_currentColor == 0)
                Reset();
        }

        if (_currentImage < imagesRewards.Length - 1)
        {
            // The image whose index equals the colour index is skipped. For example, with colour 2
            // at image 2, image 3 is coloured instead.
            _currentImage = (_currentImage == _currentColor) ? (_currentImage + 1) % imagesRewards.Length : _currentImage;
        }       

        if(_currentImage == imagesRewards.Length - 1)
        {
            // On the last image, the other tiles are painted in rainbow colours again; at colour 0
            // the last image also gets the rook sprite.
            RainbowTiles();
            if(_currentColor == 5)
            {

            }
            else if(_currentColor == 0)
            {
                imagesRewards[imagesRewards.Length - 1].sprite = spriteRook;
            }
        }

        // This branch needs at least 7 colours, and it needs questionMarks to match imagesRewards
        // index for index.
        if(_currentColor == 6)
        {
            imagesRewards[_currentImage].gameObject.SetActive(false);
            questionMarks[_currentImage].SetActive(true);
        }

        imagesRewards[_currentImage].color = colorsRewarded[_currentColor];
        textHeart.text = _currentHeartValue.ToString();
        _intervalLeft = intervalReward;
        _currentImage++;
    }

    private void Reset()
    {
        _currentHeartValue = 0;
        textHeart.text = _currentHeartValue.ToString();
        // The last image goes back to its starting colour, while RainbowTiles colours all the
        // others.
        imagesRewards[imagesRewards.Length - 1].color = colorInitial;
        RainbowTiles();
        foreach(Image i in imagesRewards)
        {
            i.gameObject.SetActive(true);
        }
        foreach(GameObject i in questionMarks)
        {
            i.SetActive(false);
        }
    }

    private void RainbowTiles()
    {
        // colorsRewarded needs at least imagesRewards.Length - 1 entries.
        for (int i = 0; i < imagesRewards.Length - 1; i++)
        {
            imagesRewards[i].color = colorsRewarded[i];
        }
    }
    
}
