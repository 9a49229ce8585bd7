/*
 * Handles mouse clicks on a single board square. A left click picks it as the start while the game
 * is waiting for one, and in the editor scene a right click makes it Static.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SquareScript : MonoBehaviour
{
    public enum State { Clear, Filled, Static};
    public State currentState;

    GameObject game;

	void Awake ()
    {
    }

    void Start()
    {
        // OnMouseOver reads game only on a left click, so an object named Game must exist by the
        // time a square is clicked.
        game = GameObject.Find("Game");
    }

    // Update is called once per frame
    void Update ()
    {
	}

    void OnMouseOver()
    {
        if(Input.GetMouseButtonDown(0) && game.GetComponent<GameScript>().seed && currentState == State.Clear)
        {

            game.GetComponent<GameScript>().seed = false;
            game.GetComponent<GameScript>().currentTarget = gameObject;
            currentState = State.Filled;
            GetComponent<SpriteRenderer>().color = Color.green;
        }
       
        if(SceneManager.GetActiveScene().name == "editor")
        {
            if (Input.GetMouseButtonDown(1) && currentState == State.Clear)
            {
                currentState = State.Static;
                GetComponent<SpriteRenderer>().color = Color.red;
            }
        }
    }
}
