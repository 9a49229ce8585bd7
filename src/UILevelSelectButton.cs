using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a button's entrance as a small state machine: fly in and grow, flip on Y, then optionally
/// settle scale in a third step.
/// </summary>
public class UILevelSelectButton : MonoBehaviour {
	// data
		private enum state {Beginning, Middle, End, Null}
		private Vector2 _endPosition = new Vector2 (0, 0);
		private Vector3 _rotationStart = new Vector3(0f, 180f, 0f);
		private Vector3 _rotationEnd = new Vector3(0f, 0f, 0f);

	// assigned
		public bool animation3Step;
		public Vector2 startPos;
		public Vector3 startScale;
		public Vector3 endScale;
		public Vector3 midScale;
		public Text textLevelNumber;
		public float timeScaleMove1;
		public float timeScaleMove2;
		public float timeScaleMove3;
		public RectTransform image;
		public Color colorLight;
		public Color colorDark;
		public ColorBlock cbLight;
		public ColorBlock cbDark;

	// internal
		private Button _button;
		private float _animationTimer;
		private state currentState;
		private bool _animating;
		private int _levelNumber;
		private ColorBlock _colorblock;

	// awake
		void Awake() {
			// set references
			_button = GetComponent<Button>();
		}

	// start
		void Start () {

		}
		

	// update
		void Update () {
			// animate
			if (_animating) {
				// update timer
				_animationTimer += Time.deltaTime;
				// Animation behaviour
				if (currentState == state.Beginning) {	// Beginning
					// Lerp is clamped by Mathf.Lerp, so overshooting past 1 on the last frame
					// still lands exactly on the targets.
					float lerp = _animationTimer / timeScaleMove1;

					// animate scale start to middle
					Vector3 tempScale;
					tempScale.x = Mathf.Lerp(startScale.x, midScale.x, lerp);
					tempScale.y = Mathf.Lerp(startScale.y, midScale.y, lerp);
					tempScale.z = 1.0f;

					// animate position
					// animate position end to position start
					Vector2 tempPosition;
					tempPosition.x = Mathf.Lerp(startPos.x, _endPosition.x, lerp);
					tempPosition.y = Mathf.Lerp(startPos.y, _endPosition.y, lerp);

					// set transform properties
					image.anchoredPosition = tempPosition;
					image.localScale = tempScale;

					if (lerp >= 1.0f) {
						currentState = state.Middle;
						_animationTimer = 0.0f;
					}
				} else if (currentState == state.Middle) {	// Middle
					// The scale step runs here only for the two-step animation; the three-step
					// path leaves scale to the End state.
					float lerp = _animationTimer / timeScaleMove2;

					if (!animation3Step) {
						// animate scale middle to end
						Vector3 tempScale;
						tempScale.x = Mathf.Lerp(midScale.x, endScale.x, lerp);
						tempScale.y = Mathf.Lerp(midScale.y, endScale.y, lerp);
						tempScale.z = 1.0f;
						image.localScale = tempScale;
					}

					Vector3 tempRotation;
					tempRotation.y = Mathf.LerpAngle(_rotationStart.y, _rotationEnd.y, lerp);
					tempRotation.x = tempRotation.z = 0.0f;
					image.localRotation = Quaternion.Euler(tempRotation);

					// Shows the number around the halfway point of the flip, when the face turns
					// edge-on, so it does not pop in after the turn.
					if (lerp >= 0.35 && lerp <= 0.65 && textLevelNumber.enabled != true) {
						textLevelNumber.enabled = true;
					}
					
					if (lerp >= 1.0f) {
						if (!animation3Step) {
							// turn on text level number
							textLevelNumber.enabled = true;

							currentState = state.Null;
							_animating = false;
							// Raycasts stay off until the animation ends, so a button cannot be
							// clicked while it is still moving.
							GetComponent<Image>().raycastTarget = true;
						}
						else {
							currentState = state.End;
							_animationTimer = 0.0f;
						}
					}
				} else if (currentState == state.End) {		// End
					float lerp = _animationTimer / timeScaleMove3;

					// animate scale middle to end
					Vector3 tempScale;
					tempScale.x = Mathf.Lerp(midScale.x, endScale.x, lerp);
					tempScale.y = Mathf.Lerp(midScale.y, endScale.y, lerp);
					tempScale.z = 1.0f;
					image.localScale = tempScale;

					if (lerp >= 1.0f) {
						// turn on text level number
						textLevelNumber.enabled = true;
				
						currentState = state.Null;
						_animating = false;
						GetComponent<Image>().raycastTarget = true;
					}
				} else {
					// waiting to start animation
				}
			}
		}

	// animate button
		public void AnimateButton() {
			// start animating
			currentState = state.Beginning;
			_animationTimer = 0.0f;
			// The image was hidden in SetupButton; it must be shown again before animating or the
			// flight is invisible.
			image.gameObject.SetActive(true);
			_animating = true;
		}

	// setup button
		public void SetupButton(int levelNumber, bool color1, bool unlocked) {
			// find color block from button
			_colorblock = _button.colors;

			// turn off raycasts on this button image
			GetComponent<Image>().raycastTarget = false;

			// determine button shading
			if (color1) {
				ModifyColorBlock(_colorblock, cbLight);
				textLevelNumber.color = colorDark;
			} else {
				ModifyColorBlock(_colorblock, cbDark);
				textLevelNumber.color = colorLight;
			}
			
			// determine button interactability
			_button.interactable = unlocked;

			// turn off image button
			image.gameObject.SetActive(false);

			// randomize start position
			startPos = RandomizeVector();

			// disable the text
			textLevelNumber.enabled = false;

			// no animation initially
			_animating = false;

			// no state initially
			currentState = state.Null;

			// set on-click behaviour
			_button.onClick.AddListener(() => { LevelManager.loadLevel(_levelNumber); });

			// set text
			_levelNumber = levelNumber;
			textLevelNumber.text = levelNumber.ToString();

			// set image to start values
			image.localScale = startScale;
			image.anchoredPosition = startPos;
			// Starts turned 180 degrees on Y so the flip in the Middle state reveals the face.
			image.rotation = Quaternion.Euler(_rotationStart);

		}

	// randomize vector
		private Vector2 RandomizeVector () {

			// generate random vector
			Vector2 result;
			// Random offset in the range ±450 by ±350 after the scaling below, so buttons fly in
			// from scattered points.
			result.x = Random.Range(-4.5f, 4.5f);
			result.y = Random.Range(-3.5f, 3.5f);

			// scale result
			result.x = result.x * 100;
			result.y = result.y * 100;

			return result;
		}

	// re-define color transitions
		void ModifyColorBlock(ColorBlock original, ColorBlock modifier) {
			// Only the modifier block is applied; the original block passed in is not used.
			gameObject.GetComponent<Button>().colors = modifier;
		}
}
