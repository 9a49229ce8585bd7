/*
 * Runs play on the rook board. Queued directions are applied one at a time in Update, each sliding
 * the rook over as many free squares as it can, dropping the squares it leaves, toppling nearby
 * static walls and checking for a full board. The board is LevelCreation's flat combinedList, read
 * with a row width of CurrentDimension * 2 - 1. A win records completion and hearts through
 * SaveData and plays a heart animation, while nextLevel, resetplayer and resetField put things
 * back for the next attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class GameScript : MonoBehaviour {
    /// <summary>
    /// Filled in Start from the six colour fields in that order; colorCount, from 0 to 5, is the
    /// next index used when a tile drops or the rook lands.
    /// </summary>
    public Material[] rainbow;
	public Material red;
	public Material orange;
	public Material yellow;
	public Material green;
    public Material blue;
	public Material indigo;
	public int colorCount = 0;
    /// <summary>
    /// Update takes moves only while this is false; Start and every reset method here set it true.
    /// </summary>
    public bool seed;
    public GameObject currentTarget;
    public Text footer;
    public GameObject rook;
    public AudioSource rookFall;
	public AudioSource heartCelebrate;
	public AudioSource tileSound;
    /// <summary>
    /// Index of the first tilesToDrop entry not yet dropped. The list grows over a level's moves
    /// and both are reset only by nextLevel and resetplayer, so each chain drops just the tiles its
    /// own move added.
    /// </summary>
    private int dropCount = 0;
    private LevelCreation creation;
    public GameObject nextButton;
	public GameObject heartPrefab;
	public GameObject heartDisplay;
	public Text rankText;
	public GameObject displayRook;
	public GameObject LSButton;
	public GameObject resetButton;

    public string right = "right";
    public string left = "left";
    public string up = "up";
    public string down = "down";
    public string[] directions = new string[4];
    private List<GameObject> tilesToDrop = new List<GameObject>();
    private Queue<string> moveQueue = new Queue<string>();
    /// <summary>
    /// False while dropTiles handles the first tile of a chain, the one the rook left, which keeps
    /// its material instead of taking the next colour.
    /// </summary>
    private bool notFirstTile = false;
    private bool idleTrigger = false;
    private float idleCounter = 0;

    /// <summary>
    /// After building the colour cycle and direction names, slides LSButton, heartDisplay and
    /// resetButton into place after a 0.32 s delay.
    /// </summary>
    void Start() {
		rainbow = new Material[6];
		rainbow[0] = red;
		rainbow[1] = orange;
		rainbow[2] = yellow;
		rainbow[3] = green;
		rainbow[4] = blue;
		rainbow[5] = indigo;
        colorCount = 0;
		seed = true;
        directions[0] = right;
        directions[1] = left;
        directions[2] = up;
        directions[3] = down;
        creation = GetComponent<LevelCreation>();
        notFirstTile = false;
		idleCounter = 0;
        UpdateFooter();
		LeanTween.moveX (LSButton.GetComponent <RectTransform> (), -395, 0.2f).setDelay (0.32f).setEase (LeanTweenType.easeInOutExpo);
		LeanTween.moveX (heartDisplay.GetComponent <RectTransform> (), 60, 0.2f).setDelay (0.32f).setEase (LeanTweenType.easeInOutExpo);
		LeanTween.moveX (resetButton.GetComponent <RectTransform> (), -60, 0.2f).setDelay (0.32f).setEase (LeanTweenType.easeInOutExpo);
    }
    void Update() {

        if (!seed) { 

            // A move starts only after the rook's tween ends, so swipes made mid-slide wait in the
            // queue. A direction that possibleMove rejects is discarded; Move would otherwise
            // replay the landing, drop and win check on the same square.
            if (!LeanTween.isTweening(rook) && moveQueue.Count != 0) {
                string nextMove = moveQueue.Dequeue();
                if (possibleMove (currentTarget, nextMove)) {
					Move (currentTarget, nextMove);
					rook.transform.GetChild (0).GetComponent <LevelRook> ().shiftToThird ();
					idleCounter = 0;
				} 
			} else {
				idleCounter += Time.deltaTime;
				if (idleCounter > 2f) {
					idleCounter = 0;
					rook.transform.GetChild (0).GetComponent <LevelRook> ().idle ();
				}
			}
        }
    }

    public void queueMove(string s) {
        moveQueue.Enqueue(s);
    }

    /// <summary>
    /// Destroys the current board and builds the next. The lists are emptied before createLevel so
    /// destroyed objects are not left in them, and the index is advanced before UpdateFooter so the
    /// footer shows the new number.
    /// </summary>
    public void nextLevel() {
		rankText.enabled = false;
		GetComponent <SwipeScript> ().enabled = true;
        moveQueue.Clear();
        tilesToDrop.Clear();
        dropCount = 0;
		rook.transform.GetChild (1).gameObject.SetActive (false);
        LevelCreation lvlCreation = GetComponent<LevelCreation>();
        LevelManager lvlManager = GetComponent<LevelManager>();
        for (int i = 0; i < lvlCreation.combinedList.Count; i++) {
            Destroy(lvlCreation.combinedList[i]);
        }
        lvlCreation.wallList.Clear();
        lvlCreation.squareList.Clear();
        lvlCreation.combinedList.Clear();
        lvlManager.updateIndex(LevelManager.CurrentIndex + 1);
		seed = true;
        UpdateFooter();
        lvlCreation.createLevel();
        // Stops the win animation's fall to z 50, which may still be running, and restores z -10.
        LeanTween.cancel(rook);
        rook.transform.position = new Vector3(rook.transform.position.x, rook.transform.position.y, -10);
		displayRook.transform.position = new Vector3 (displayRook.transform.position.x, displayRook.transform.position.y, -20);
		// Slides the next button out to x 150; Completed and AlreadyCompleted bring it in to x
		// -10.
		LeanTween.moveX (nextButton.GetComponent <RectTransform> (), 150, 0.3f).setEase (LeanTweenType.easeInOutSine);
    }
    void UpdateFooter() {
        footer.text = "level " + (LevelManager.CurrentIndex);
    }
    /// <summary>
    /// Restarts the same level without rebuilding it: CancelInvoke stops a drop chain still
    /// running, each Filled square is lifted back to z 0 and marked Clear, and fallen static walls
    /// are stood up. colorCount is not reset, so the rainbow carries on.
    /// </summary>
    public void resetplayer() {
		displayRook.transform.position = new Vector3 (displayRook.transform.position.x, displayRook.transform.position.y, -20);
		rankText.enabled = false;
		CancelInvoke ("dropTiles");
		notFirstTile = false;
		GetComponent <SwipeScript> ().enabled = true;
        rook.transform.GetChild(1).gameObject.SetActive(false);
        moveQueue.Clear();
        if (LeanTween.isTweening(rook)) {
            LeanTween.cancel(rook);
        }
        rook.transform.position = new Vector3(rook.transform.position.x, rook.transform.position.y, -10);
		seed = true;
        foreach (GameObject i in GetComponent<LevelCreation>().squareList) {
            i.GetComponent<boardObject>().revertColor();
            if (i.GetComponent<boardObject>().myType == boardObject.Type.Filled) {
                LeanTween.cancel(i);
                i.transform.position = new Vector3(i.transform.position.x, i.transform.position.y, 0);
                i.GetComponent<boardObject>().myType = boardObject.Type.Clear;
            }
        }
        tilesToDrop.Clear();
        dropCount = 0;
        foreach (GameObject wall in creation.wallList) {
			if (wall.GetComponent <boardObject> ().myType == boardObject.Type.Static) {
				// A wall counts as fallen if it has left z -0.1 or is still moving; rebuilding its
				// rotation as 90 or 0 about z undoes the tipping from dropTiles.
				if (wall.transform.position.z != -0.1f || LeanTween.isTweening (wall)){
					LeanTween.cancel (wall);
					if (wall.transform.eulerAngles.z == 90) {
						wall.transform.eulerAngles = new Vector3 (0, 0, 90);
					} else {
						wall.transform.eulerAngles = new Vector3 (0, 0, 0);
					}
					wall.transform.position = new Vector3 (wall.transform.position.x, wall.transform.position.y, -0.1f);
				}
			}
        }
    }
    /// <summary>
    /// Sets every square and wall to Clear and white without moving anything; AutoGenerate calls it
    /// before each random layout so the solver starts from an empty board.
    /// </summary>
    public void resetField() {
        seed = true;
        foreach (GameObject obj in GetComponent<LevelCreation>().squareList) {
            obj.GetComponent<boardObject>().myType = boardObject.Type.Clear;
            obj.GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
            obj.GetComponent<SpriteRenderer>().color = Color.white;
        }
        foreach (GameObject wall in GetComponent<LevelCreation>().wallList) {
            wall.GetComponent<SpriteRenderer>().color = Color.white;
            wall.GetComponent<WallScript>().currentState = WallScript.State.Clear;
        }
    }

    /// <summary>
    /// Slides from target in dir, recursing until blocked. With dimension 9 (CurrentDimension 5), a
    /// right step from index 6 needs (6 + 1) % 9 != 0 and cells 7 and 8 Clear; 8 becomes Filled, 6
    /// is queued to drop and the slide continues from 8, where (8 + 1) % 9 == 0 stops it. Up and
    /// down step whole rows: from 20, up checks 11 and 2.
    /// </summary>
    public void Move(GameObject target, string dir) {
        int dimension = LevelManager.CurrentDimension * 2 - 1;
        List<GameObject> combined = GetComponent<LevelCreation>().combinedList;
        int index = combined.IndexOf(target);
        if (string.Equals(dir, right) && ((index + 1) % dimension) != 0 &&
         combined[index + 1].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
          combined[index + 2].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            currentTarget = combined[index + 2];
            tilesToDrop.Add(target);
            currentTarget.GetComponent<boardObject>().myType = boardObject.Type.Filled;
            Move(currentTarget, right);
        } else if (string.Equals(dir, left) && ((index % dimension) != 0) &&
                    combined[index - 1].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index - 2].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            currentTarget = combined[index - 2];
            tilesToDrop.Add(target);
            currentTarget.GetComponent<boardObject>().myType = boardObject.Type.Filled;
            Move(currentTarget, left);
        } else if (string.Equals(dir, up) && (index > dimension - 1) &&
                    combined[index - dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index - 2 * dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            currentTarget = combined[index - 2 * dimension];
            tilesToDrop.Add(target);
            currentTarget.GetComponent<boardObject>().myType = boardObject.Type.Filled;
            Move(currentTarget, up);
        } else if (string.Equals(dir, down) && (index < combined.Count - dimension) &&
                    combined[index + dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index + 2 * dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            currentTarget = combined[index + 2 * dimension];
            tilesToDrop.Add(target);
            currentTarget.GetComponent<boardObject>().myType = boardObject.Type.Filled;
            Move(currentTarget, down);
        } else {
			moveRook (new Vector3(target.transform.position.x, target.transform.position.y, -0.125f), dir);
            dropTiles();
            checkWin();
        }
    }

    /// <summary>
    /// Same first-step test as Move, without side effects.
    /// </summary>
    private bool possibleMove(GameObject target, string dir) {
        int dimension = LevelManager.CurrentDimension * 2 - 1;
        List<GameObject> combined = GetComponent<LevelCreation>().combinedList;
        int index = combined.IndexOf(target);
        if (string.Equals(dir, right) && ((index + 1) % dimension) != 0 &&
         combined[index + 1].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
          combined[index + 2].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            return true;
        } else if (string.Equals(dir, left) && ((index % dimension) != 0) &&
                    combined[index - 1].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index - 2].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            return true;
        } else if (string.Equals(dir, up) && (index > dimension - 1) &&
                    combined[index - dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index - 2 * dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            return true;
        } else if (string.Equals(dir, down) && (index < combined.Count - dimension) &&
                    combined[index + dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear &&
                     combined[index + 2 * dimension].GetComponent<boardObject>().myType == boardObject.Type.Clear) {
            return true;
        } 
		return false;
    }
    /// <summary>
    /// Drops one tile per call and re-invokes itself every 0.05 s until dropCount reaches the end
    /// of tilesToDrop, so n tiles take about n * 0.05 s to start. Each sinks to z 50 over 1 s with
    /// the sound restarted.
    /// </summary>
    private void dropTiles() {
        int dimension = LevelManager.CurrentDimension * 2 - 1;
        if (dropCount < tilesToDrop.Count) {
            LeanTween.moveZ(tilesToDrop[dropCount], 50f, 1f).setEase(LeanTweenType.easeInQuart);
			tileSound.Stop ();
			tileSound.Play ();
			if (notFirstTile) {
				tilesToDrop[dropCount].GetComponent <Renderer> ().material = rainbow[colorCount];
				if (colorCount < 5) {
					colorCount += 1;
				} else {
					colorCount = 0;
				}
			}
			notFirstTile = true;
			// Each of the four neighbouring cells, checked only inside the grid, topples 89
			// degrees away and falls if it is Static, still standing (z below 0) and not already
			// moving.
			if ((creation.combinedList.IndexOf(tilesToDrop[dropCount]) +1) % dimension != 0){ 
				GameObject hold = creation.combinedList[creation.combinedList.IndexOf(tilesToDrop[dropCount]) + 1];
				if (hold.GetComponent <boardObject> ().myType == boardObject.Type.Static && !LeanTween.isTweening (hold)) {
					if (hold.transform.position.z < 0) {
						LeanTween.rotateY (hold, 89f, 0.2f);
						LeanTween.moveZ (hold, 50f, 1.2f).setEase (LeanTweenType.easeInQuart);
					}
				}
			}
			if (creation.combinedList.IndexOf(tilesToDrop[dropCount]) % dimension != 0){ 
				GameObject hold = creation.combinedList[creation.combinedList.IndexOf(tilesToDrop[dropCount]) - 1];
				if (hold.GetComponent <boardObject> ().myType == boardObject.Type.Static && !LeanTween.isTweening (hold)) {
					if (hold.transform.position.z < 0) {
						LeanTween.rotateY (hold, -89f, 0.2f);
						LeanTween.moveZ (hold, 50f, 1.2f).setEase (LeanTweenType.easeInQuart);
					}
				}
			}
			if (creation.combinedList.IndexOf(tilesToDrop[dropCount]) < creation.combinedList.Count - dimension){ 
				GameObject hold = creation.combinedList[creation.combinedList.IndexOf(tilesToDrop[dropCount]) + dimension];
				if (hold.GetComponent <boardObject> ().myType == boardObject.Type.Static && !LeanTween.isTweening (hold)) {
					if (hold.transform.position.z < 0) {
						LeanTween.rotateX (hold, 89f, 0.2f);
						LeanTween.moveZ (hold, 50f, 1.2f).setEase (LeanTweenType.easeInQuart);
					}
				}
			}
			if (creation.combinedList.IndexOf(tilesToDrop[dropCount]) > dimension - 1){ 
				GameObject hold = creation.combinedList[creation.combinedList.IndexOf(tilesToDrop[dropCount]) - dimension];
				if (hold.GetComponent <boardObject> ().myType == boardObject.Type.Static && !LeanTween.isTweening (hold)) {
					if (hold.transform.position.z < 0) {
						LeanTween.rotateX (hold, -89f, 0.2f);
						LeanTween.moveZ (hold, 50f, 1.2f).setEase (LeanTweenType.easeInQuart);
					}
				}
			}
            dropCount += 1;
            Invoke("dropTiles", 0.05f);
        } else {
            currentTarget.GetComponent<Renderer>().material = rainbow[colorCount];
			if (colorCount < 5) {
				colorCount += 1;
			} else {
				colorCount = 0;
			}
            notFirstTile = false;
        }
    }

    /// <summary>
    /// Duration scales with distance at 0.05 s per unit, so a 4-unit slide takes 0.2 s.
    /// </summary>
    private void moveRook(Vector3 end, string direction) {
        LeanTween.move(rook, end, Vector3.Magnitude(rook.transform.position - end) * 0.05f).setEase(LeanTweenType.easeOutQuad).setOnComplete(stopSound);
    }
    private void stopSound() {
	}

    /// <summary>
    /// Wins only when no square is Clear. The queue is cleared and swipes disabled so no move
    /// follows. A level not yet recorded is saved with one more heart before Completed plays; a
    /// replayed one gets only AlreadyCompleted, both after 0.5 s.
    /// </summary>
    private void checkWin() {
        foreach (GameObject square in GetComponent<LevelCreation>().squareList) {
            if (square.GetComponent<boardObject>().myType == boardObject.Type.Clear) {
                return;
            }
        }
		moveQueue.Clear();
		GetComponent<SwipeScript>().enabled = false;
		// The second save is the one that stores the new heart, since UpdateHeartsEarned runs
		// after the first.
		if (!SaveData.isCompleted(GetComponent<LevelCreation>().loadedLevels.Levels[LevelManager.CurrentIndex])) {
			SaveData.LevelCompletion (GetComponent<LevelCreation>().loadedLevels.Levels[LevelManager.CurrentIndex]);
			LevelManager.UpdateCompletedLevels ();
			SaveData.SavePlayerData ();
			SaveData.PlayersProgress.UpdateHeartsEarned (1);
			SaveData.SavePlayerData ();
			Invoke ("Completed", .5f);
		} else {
			Invoke ("AlreadyCompleted", .5f);

		}
    }
	/// <summary>
	/// A rank-up happens when the heart total is a multiple of 5 below 290, so at 5, 10 and so on
	/// up to 285.
	/// </summary>
	void Completed(){
		if (SaveData.PlayersProgress.HeartsEarned % 5 == 0 && SaveData.PlayersProgress.HeartsEarned < 290) {
			rankUp ();
		}
		rook.transform.GetChild (1).gameObject.GetComponent <ParticleSystem> ().loop = false;
		heartCelebrate.Play ();
		// The empty rotater is parented to the rook only to copy its position, then detached; the
		// heart starts 0.5 to the side and spirals in as rotater turns 1440 degrees, four circles,
		// in 1.8 s, after which rotater is destroyed.
		GameObject rotater = new GameObject ();
		rotater.transform.rotation = Quaternion.Euler (270, 0, 0);
		rotater.transform.parent = rook.transform;
		rotater.transform.localPosition = new Vector3 (0,0,0);
		rotater.transform.parent = null;
		GameObject heart = Instantiate (heartPrefab);
		heart.transform.parent = rotater.transform;
		heart.transform.localPosition = new Vector3 (0.5f, 0f, 0f);
		LeanTween.scale (heart, new Vector3 (2f, 2f, 2f), 0.8f).setEase (LeanTweenType.clamp);
		LeanTween.moveZ (rotater, -0.8f, 0.8f).setEase (LeanTweenType.easeOutQuint);
		LeanTween.moveLocalX (heart, 0.0f, 0.7f);
		LeanTween.rotateAround (rotater, new Vector3 (0f, 0f, 0.1f), 1440f, 1.8f).setDestroyOnComplete (true);
		heart.transform.GetChild (0).DetachChildren ();
		// From 0.8 s the heart flies to heartDisplay and shrinks; at 1.8 s the display pulses to
		// 450 and back to 400, and CompletedTwo refreshes the count at the peak.
		LeanTween.move (heart, heartDisplay.transform.position, 1f).setDelay (0.8f).setEase (LeanTweenType.easeInExpo);
		LeanTween.scale (heart, new Vector3 (0.1f, 0.1f, 0.1f), 1f).setDelay (0.8f).setEase (LeanTweenType.easeInExpo).setDestroyOnComplete (true);
		LeanTween.scale (heart.transform.GetChild(0).gameObject, new Vector3 (0.01f, 0.01f, 0.01f), 1f).setDelay (0.8f);
		LeanTween.scale (heartDisplay, new Vector3 (450, 450,450), 0.05f).setDelay (1.8f).setOnComplete (CompletedTwo);
		LeanTween.scale (heartDisplay, new Vector3 (400, 400,400), 0.1f).setDelay (1.85f);
		if (LevelManager.CurrentIndex < 100) {
			LeanTween.moveX (nextButton.GetComponent <RectTransform> (), -10, 0.5f).setEase (LeanTweenType.linear);
		}
		// The rook and its square fall to z 50; nextLevel cancels this and returns the rook to z
		// -10.
		LeanTween.moveZ (currentTarget, 50f, 2f).setEase (LeanTweenType.easeInQuart);
        LeanTween.moveZ (rook, 50f, 2f).setEase (LeanTweenType.easeInQuart).setDelay (0.1f);
	}
	void CompletedTwo(){
		GetComponent <LevelManager> ().updateHeartsDisplay ();
	}
	/// <summary>
	/// Same spiral as Completed, but the heart swells and vanishes at the rook, with no heart or
	/// rank change.
	/// </summary>
	void AlreadyCompleted(){
		rook.transform.GetChild (1).gameObject.GetComponent <ParticleSystem> ().loop = false;
		heartCelebrate.Play ();
		GameObject rotater = new GameObject ();
		rotater.transform.rotation = Quaternion.Euler (270, 0, 0);
		rotater.transform.parent = rook.transform;
		rotater.transform.localPosition = new Vector3 (0,0,0);
		rotater.transform.parent = null;
		GameObject heart = Instantiate (heartPrefab);
		heart.transform.parent = rotater.transform;
		heart.transform.localPosition = new Vector3 (0.5f, 0f, 0f);
		LeanTween.moveZ (rotater, -0.8f, 0.8f).setEase (LeanTweenType.easeOutQuint);
		LeanTween.moveLocalX (heart, 0.0f, 0.7f);
		LeanTween.rotateAround (rotater, new Vector3 (0f, 0f, 0.1f), 1440f, 1.8f).setDestroyOnComplete (true);
		LeanTween.scale (heart, new Vector3 (2f, 2f, 2f), 0.9f).setEase (LeanTweenType.easeInQuart);
		LeanTween.scale (heart, new Vector3 (2.5f, 2.5f, 2.5f), 0.1f).setDelay (1.1f);
		LeanTween.scale (heart, new Vector3 (0.01f, 0.01f, 0.01f), 0.2f).setDelay (1.2f).setDestroyOnComplete (true);
		if (LevelManager.CurrentIndex < 100) {
			LeanTween.moveX (nextButton.GetComponent <RectTransform> (), -10, 0.5f).setEase (LeanTweenType.linear);
		}
		LeanTween.moveZ (currentTarget, 50f, 2f).setEase (LeanTweenType.easeInQuart);
        LeanTween.moveZ (rook, 50f, 2f).setEase (LeanTweenType.easeInQuart).setDelay (0.1f);
	}

	/// <summary>
	/// displayRook is placed only for board sizes 5, 6 and 7; nextLevel and resetplayer push it
	/// back to z -20 and hide rankText.
	/// </summary>
	private void rankUp(){
		rook.GetComponent <RookColor> ().checkColor ();
		displayRook.GetComponent <RookColor> ().checkColor ();
		rankText.enabled = true;
		switch (LevelManager.CurrentDimension) {
		case 5: 
			displayRook.transform.position = new Vector3 (2f, -8.48f, -6.7f);
			break;
		case 6: 
			displayRook.transform.position = new Vector3 (2.5f, -9.45f, -7f);
			break;
		case 7: 
			displayRook.transform.position = new Vector3 (3f, -10.42f, -7.3f);
			break;
		}
	}
}
