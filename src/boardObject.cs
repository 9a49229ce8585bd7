/*
 * Turns a board tile into the starting square while the game awaits a seed, drops the shared rook
 * onto it with tweens and, on landing, plays a sound, starts the rook's particles and paints the
 * tile with the next rainbow material. GameScript's seed flag, currentTarget and colorCount are
 * the state shared with the game, and revertColor restores the material captured in Start.
 */
using UnityEngine;

public class boardObject : MonoBehaviour {

	public enum Type
	{
		Clear,
		Filled,
		Static
	}
	
	public Type myType;
	private GameObject game;
	private GameObject rook;
	private Material originalMat;

	// Use this for initialization
	void Start () {
		if(gameObject.tag == "Square"){
			originalMat = gameObject.GetComponent<Renderer>().material;
		}
		game = GameObject.Find("Game");
		rook = GameObject.Find("Rook");
	}

	public void startTile(){
		if(game.GetComponent<GameScript>().seed && myType == Type.Clear){
			game.GetComponent<GameScript>().seed = false;
			game.GetComponent<GameScript>().currentTarget = gameObject;
			myType = Type.Filled;
			// The rook starts at z -6 over the tile and falls to -0.125 in 0.2 s. Two delayed
			// tweens then bounce it to -0.2 and back over the next 0.1 s.
			rook.transform.position = new Vector3(transform.position.x, transform.position.y, -6f);
			LeanTween.moveZ(rook, -.125f, .2f).setOnComplete(rookAudio);
			LeanTween.moveZ(rook, -.2f, .05f).setEase(LeanTweenType.easeOutCirc).setDelay(.2f);
			LeanTween.moveZ(rook, -.125f, .05f).setEase(LeanTweenType.easeOutCirc).setDelay(.25f);
		}
	}

	void rookAudio(){
		game.GetComponent<GameScript>().rookFall.Play();
		rook.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().loop = true;
		rook.transform.GetChild(1).gameObject.SetActive(true);
		int colorCount = game.GetComponent<GameScript>().colorCount;
		gameObject.GetComponent<Renderer>().material = game.GetComponent<GameScript>().rainbow[colorCount];
		// colorCount cycles 0 to 5 and wraps, e.g. 5 becomes 0, so rainbow needs six materials.
		if(colorCount < 5){
			colorCount++;
		}
		else {
			colorCount = 0;
		}
		game.GetComponent<GameScript>().colorCount = colorCount;
	}

	public void revertColor(){
		gameObject.GetComponent<Renderer>().material = originalMat;
	}
}
