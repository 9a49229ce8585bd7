/*
 * Runs a five-step how-to-play slideshow. When the panel is enabled it goes back to step 0, and
 * UpdateInstruction moves by a signed step and clamps to 0..4. Entering steps 0 to 3 fires that
 * step's Animator trigger; step 4 fires none. On step 0, Update also runs a timed demo that
 * toggles a placed rook. The Previous and Next buttons are turned off at each end of the range.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayPanel : MonoBehaviour
{
    Animator _animSlideShow;

    public Text[] textHowToPlay;
    public string[] instructionsMobile;
    public string[] instructionsPC;

    public Animator animRookPlacement, animMovement, animWalls, animClearBoard;

    public float intervalRookPlacement;
    private float _intervalRookPlacement;

    private int _placedRookTileColor, _currentInstruction;
    /// <summary>
    /// The parameter hashes are computed once here so that each Animator call skips a string
    /// lookup.
    /// </summary>
    private int _hashPlacedRook = Animator.StringToHash("Placed");
    private int _hashPlacedRookTileColor = Animator.StringToHash("Placement Color");
    private int _hashActive = Animator.StringToHash("Active");

    public Button buttonPrevious, buttonNext;

    void Awake ()
    {
        _animSlideShow = GetComponent<Animator>();
        SetupInstructions();
    }

    void OnEnable()
    {
        // Step 0 is set first so that UpdateInstruction(0) reruns step 0's setup, which resets the
        // rook demo and refreshes both buttons.
        _currentInstruction = 0;
        UpdateInstruction(0);
        _intervalRookPlacement = intervalRookPlacement;
    }

	void Update ()
    {
        // The demo timer only counts down while step 0 is showing.
        if(_currentInstruction == 0)
        {
            _intervalRookPlacement -= Time.deltaTime;
            if (_intervalRookPlacement <= 0f)
            {
                UpdateRookPlacement();
            }
        }
    }

    public void UpdateInstruction(int direction)
    {
        _currentInstruction += direction;
        // Steps outside 0..4 are pulled back into range; for example, from step 0 a direction of
        // -1 gives -1, which clamps to 0 and replays step 0's setup.
        _currentInstruction = Mathf.Clamp(_currentInstruction, 0, 4);

        if(_currentInstruction == 0)
        {
            _intervalRookPlacement = intervalRookPlacement;
            animRookPlacement.SetBool(_hashPlacedRook, false);
            animRookPlacement.SetTrigger(_hashActive);

        }
        else if(_currentInstruction == 1)
        {
            animMovement.SetTrigger(_hashActive);
        }
        else if(_currentInstruction == 2)
        {
            animWalls.SetTrigger(_hashActive);
        }
        else if(_currentInstruction == 3)
        {
            animClearBoard.SetTrigger(_hashActive);
        }

        buttonPrevious.interactable = _currentInstruction > 0;
        buttonNext.interactable = _currentInstruction < 4;
    }

    /// <summary>
    /// Each tick flips Placed, and the tile colour index moves on only when a placed rook is
    /// lifted, cycling 0..3. Starting from unplaced with index 0: tick 1 places with 0, tick 2
    /// lifts with 1, tick 3 places with 1.
    /// </summary>
    private void UpdateRookPlacement()
    {
        bool placedRook = animRookPlacement.GetBool(_hashPlacedRook);
        if(placedRook)
        {
            _placedRookTileColor++;
            _placedRookTileColor %= 4;
        }

        animRookPlacement.SetFloat(_hashPlacedRookTileColor, _placedRookTileColor);
        animRookPlacement.SetBool(_hashPlacedRook, !placedRook);
        _intervalRookPlacement = intervalRookPlacement;
    }

    private void SetupInstructions()
    {
        // instructionsMobile must hold at least as many entries as textHowToPlay, since both are
        // read at index i.
        for (int i = 0; i < textHowToPlay.Length; i++)
        {
            textHowToPlay[i].text = instructionsMobile[i];
        }
    }
}
