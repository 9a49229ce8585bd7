/*
 * Randomly fixes some of the editor board's squares and walls, then adjusts the walls around them.
 * RandomizeLevel marks randomly chosen objects from LevelCreation's squareList and wallList, on
 * the same GameObject, as static squares or filled walls and shows them in red. tidyUp then visits
 * every square. Around a static square all adjacent walls are cleared, and a clear square whose
 * adjacent walls are all filled gets one of them reopened at random. Only states and colors
 * change; nothing is created or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {

    int maxObjects;
    GameObject currentObject;

    List<GameObject> objectsList = new List<GameObject>();


	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void RandomizeLevel()
    {
        // Random.Range's int upper bound is exclusive, so the count runs from d to twice the
        // square count minus one. For example, size 5 has 25 squares and 40 walls, giving 5 to 49
        // picks out of 65 objects.
        maxObjects = Random.Range(LevelManager.CurrentDimension, gameObject.GetComponent<LevelCreation>().squareList.Count * 2);

        objectsList.Clear();
        foreach(GameObject g in gameObject.GetComponent<LevelCreation>().squareList)
        {
            objectsList.Add(g);
        }
        foreach (GameObject g in gameObject.GetComponent<LevelCreation>().wallList)
        {
            objectsList.Add(g);
        }


        for (int i = 0; i < maxObjects; i++)
        {
            // The int upper bound is exclusive, so any item in the list can be picked.
            currentObject = objectsList[Random.Range(0, objectsList.Count)];
           
            // Objects tagged Wall become filled walls; every other pick is treated as a square.
            if(currentObject.tag == "Wall")
            {
                currentObject.GetComponent<WallScript>().currentState = WallScript.State.Filled;
                currentObject.GetComponent<SpriteRenderer>().color = Color.red;
            }
            else
            {
                currentObject.GetComponent<SquareScript>().currentState = SquareScript.State.Static;
                currentObject.GetComponent<SpriteRenderer>().color = Color.red;
            }

            // Removing the pick means no object is chosen twice, so each pass fixes a different
            // one.
            objectsList.Remove(currentObject);
        }

        tidyUp();
    }

    /// <summary>
    /// Visits squares in list order; squares in Filled state are left alone.
    /// </summary>
    void tidyUp()
    {
        foreach (GameObject g in gameObject.GetComponent<LevelCreation>().squareList)
        {
            if(g.GetComponent<SquareScript>().currentState == SquareScript.State.Static)
            {
                clearBadWalls(g);
            }
            else if(g.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
            {
                clearEnclosures(g);
            }
        }
    }

    /// <summary>
    /// Clears every wall one spacing away from a static square in any of the four directions.
    /// A wall is found by its x and y, since clear walls stay above the settled squares.
    /// </summary>
    void clearBadWalls( GameObject square)
    {
        foreach(GameObject g in gameObject.GetComponent<LevelCreation>().wallList)
        {
            // For a square at (2, -1), the four checks look for walls at (2.5, -1), (1.5, -1), (2,
            // -0.5) and (2, -1.5).
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x + .5f, square.transform.position.y))
            {
                g.GetComponent<WallScript>().currentState = WallScript.State.Clear;
                g.GetComponent<SpriteRenderer>().color = Color.white;
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x - .5f, square.transform.position.y))
            {
                g.GetComponent<WallScript>().currentState = WallScript.State.Clear;
                g.GetComponent<SpriteRenderer>().color = Color.white;
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x, square.transform.position.y + .5f))
            {
                g.GetComponent<WallScript>().currentState = WallScript.State.Clear;
                g.GetComponent<SpriteRenderer>().color = Color.white;
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x, square.transform.position.y - .5f))
            {
                g.GetComponent<WallScript>().currentState = WallScript.State.Clear;
                g.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Collects the walls next to a clear square with the same four position checks as
    /// clearBadWalls; an edge or corner square has fewer of them.
    /// </summary>
    void clearEnclosures( GameObject square)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject g in gameObject.GetComponent<LevelCreation>().wallList)
        {
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x + .5f, square.transform.position.y))
            {
                list.Add(g);
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x - .5f, square.transform.position.y))
            {
                list.Add(g);
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x, square.transform.position.y + .5f))
            {
                list.Add(g);
            }
            if ((Vector2)g.transform.position == new Vector2(square.transform.position.x, square.transform.position.y - .5f))
            {
                list.Add(g);
            }
        }

        // One clear neighbour already leaves the square open, so nothing changes.
        foreach(GameObject g in list)
        {
            if(g.GetComponent<WallScript>().currentState == WallScript.State.Clear)
            {
                return;
            }
        }

        // Otherwise one of the found walls, chosen uniformly, is cleared and turned white.
        GameObject w = list[Random.Range(0, list.Count)];

        w.GetComponent<WallScript>().currentState = WallScript.State.Clear;
        w.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
