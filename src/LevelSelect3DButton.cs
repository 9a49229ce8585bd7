/*
 * Controls one level button in the 3D level select. SetupButton picks the cube material, button
 * colours and text colour from the square's shade and the level's locked and completed state. It
 * then detaches the cube at a start point 55 units back along z and hooks the click to load the
 * level. AnimateButton tweens the cube to positionEnd. When the tween ends, AnimationComplete
 * parents the cube again and turns raycasts back on, so the button can only be clicked after its
 * cube arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect3DButton : MonoBehaviour
{

    public GameObject goCube;

    public Vector3 scaleStart;
    public Vector3 scaleEnd;
    public Vector3 positionStart, positionEnd;

    public Text textLevelNumber;
    public Button uiButton;

    public Material matDarkLocked, matLightLocked, matDarkUnlocked, matLightUnlocked;
    public ColorBlock cbDark;
    public ColorBlock cbLight;
    public ColorBlock cbDarkCompleted;
    public ColorBlock cbLightCompleted;
    public Color colorTextDarkCompleted;
    public Color colorTextLightCompleted;
    public Color colorDarkUnlocked, colorLightUnlocked;

    private Transform _transformCube;

    private Vector3 _rotationStart, _rotationEnd;

    private float _timeAnimatingM, _timeAnimatingR;
    public float timeAnimation = 1f;
    private bool _animating;
    private bool _unlocked, _completed;

    private int _levelNumber;

    private Quaternion _quaternionEnd;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// x and y are drawn from ±0.045 and scaled by 100, giving offsets within ±4.5.
    /// </summary>
    private Vector3 RandomizeVector()
    {
        Vector3 t;
        t.x = UnityEngine.Random.Range(-0.045f, 0.045f);
        t.y = UnityEngine.Random.Range(-0.045f, 0.045f);
        t.x *= 100f; t.y *= 100f;
        t.z = UnityEngine.Random.Range(-5f, -10.1f);

        return t;
    }

    public void SetupButton(int number, bool dark, bool unlocked)
    {
        _unlocked = unlocked;
        _animating = false;
        _completed = LevelManager.LevelCompleted(number);
        _levelNumber = number;
        // Clicks are blocked until AnimationComplete turns raycasts back on.
        uiButton.GetComponent<Image>().raycastTarget = false;

        if (dark)
        {
            goCube.GetComponent<MeshRenderer>().material = _unlocked ? matDarkUnlocked : matDarkLocked;
            uiButton.colors = _completed ? cbDarkCompleted : cbDark;
            // The text takes the colour field of the opposite shade, so dark squares get the light
            // text colours and light squares the dark ones.
            textLevelNumber.color = _completed ? colorTextLightCompleted : colorLightUnlocked;
        }
        else
        {
            goCube.GetComponent<MeshRenderer>().material = _unlocked ? matLightUnlocked : matLightLocked;
            uiButton.colors = _completed ? cbLightCompleted : cbLight;
            textLevelNumber.color = _completed ? colorTextDarkCompleted : colorDarkUnlocked;
        }

        _transformCube = goCube.transform;
        // The local position, pushed 55 units toward negative z, is turned into a world point
        // through this transform to place the cube.
        positionStart = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + -55f);
        _transformCube.position = transform.TransformPoint(positionStart);
        // positionEnd is converted in place from local to world space. SetupButton should
        // therefore run once per button, because a second call would convert the value again.
        positionEnd = transform.TransformPoint(positionEnd);

        // With no parent, the cube's tween runs in world space, apart from the button.
        _transformCube.SetParent(null);

        _rotationEnd = _transformCube.rotation.eulerAngles;

        _rotationStart = new Vector3(0f, 0f, 0f);

        // Locked levels show no number.
        textLevelNumber.text = _unlocked ? number.ToString() : string.Empty;
        // The lambda reads _levelNumber when clicked. Each call to SetupButton adds another
        // listener.
        uiButton.onClick.AddListener(() => { LevelManager.loadLevel(_levelNumber); });
        uiButton.interactable = _unlocked;
    }

    public void AnimateButton()
    {
        // The move targets the world-space positionEnd; the ease-out-back curve overshoots
        // slightly before it settles.
        LeanTween.move(goCube, positionEnd, timeAnimation).setEase(LeanTweenType.easeOutBack).setOnComplete(AnimationComplete);
    }

    private void AnimationComplete()
    {
        _transformCube.SetParent(transform);
        uiButton.GetComponent<Image>().raycastTarget = true;
    }
}
