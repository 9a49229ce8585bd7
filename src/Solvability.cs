/*
 * Counts the ways a board can be completely filled by sliding from one start square, using a
 * depth-first search over the live square objects. Solve tries each Clear square as a start by
 * calling Traverse. Traverse marks its square Filled, pushes it onto moves, and calls a move
 * method for each open direction. A move method fills squares one step at a time until it is
 * blocked, then calls Traverse at the square where it stopped, so Traverse and the four move
 * methods recurse into each other. On the way back, undoSlide clears the last slide and pops it,
 * which restores the board before the next direction is tried.
 */
using UnityEngine;
using System.Collections.Generic;

public class Solvability : MonoBehaviour {

    /// <summary>
    /// Number of complete fills found by the last Solve. A start with several winning orders adds
    /// one for each order.
    /// </summary>
    public int solutions;
    private List<GameObject> moves;

    /// <summary>
    /// Start square of the most recently found solution, or null if none was found.
    /// </summary>
    public GameObject startPoint;

    // Use this for initialization
    void Start ()
    {
        moves = new List<GameObject>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Solve()
    {
        // All three are reset because backtracking reads moves.Count to choose how to undo; a path
        // left over from an earlier run would send the first Traverse into undoSlide instead of
        // clearing its own start.
        solutions = 0;
        startPoint = null;
        moves.Clear();
        // Squares start out Clear or Static. Static squares are never picked as starts, and none
        // of these methods changes them. The board's own list leaves out the squares of a rebuilt
        // board, which are destroyed only at the end of the frame.
        GameObject[] selects = GetComponent<LevelCreation>().squareList.ToArray();
        foreach(GameObject point in selects)
        {
            if (point.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
            {
                Traverse(point);
            }
        }
        Debug.Log(solutions);
    }

    private void Traverse(GameObject source)
    {
        source.GetComponent<SquareScript>().currentState = SquareScript.State.Filled;
        moves.Add(source);
        // The switch picks the slide by i, while checkPath is given directions[i], so the two
        // agree only when GameScript.directions holds right, left, up and down in that order.
        for (int i = 0; i < 4; i++)
        {
            if(checkPath(source, GetComponent<GameScript>().directions[i]))
            {
                // Each branch returns with the board as it was before the slide, because the
                // Traverse reached at the end of the slide undoes that slide before returning.
                // Every direction is therefore tried from the same state.
                switch(i)
                {
                    case 0:
                        moveRight(source);
                        break;
                    case 1:
                        moveLeft(source);
                        break;
                    case 2:
                        moveUp(source);
                        break;
                    case 3:
                        moveDown(source);
                        break;
                    default:
                        break;
                }
                
            }
        }
        // Every branch below has been undone by now, so this check sees the board exactly as the
        // path's slides left it. A win means no Clear square remains.
        if(checkWin())
        {
            Debug.Log(moves[0].transform.position);
            solutions++;
            startPoint = moves[0];
        }

        // Undoes the slide that led here, from the previous stop moves[Count-2] to this square.
        // Only the start square, which has no slide before it, is cleared directly.
        if(moves.Count > 1)
            undoSlide(moves[moves.Count - 2], moves[moves.Count - 1]);
        else
        {
            source.GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
            moves.Remove(source);
        }
    }

    /// <summary>
    /// Neighbour squares sit 1 unit apart, as createLevel lays them, with a wall 0.5 units between
    /// them. A move needs both the wall and the square to be Clear; a wall is found by its x and y,
    /// since clear walls stay above the settled squares.
    /// </summary>
    bool checkPath(GameObject source, string direction)
    {
        // Each direction scans every square and, for a match, every wall, so one probe costs up to
        // squares times walls comparisons. Unity's vector == allows a tiny float error, so
        // positions only need to be close.
        if(string.Equals(direction, GetComponent<GameScript>().right))
        {
            foreach (GameObject square in GetComponent<LevelCreation>().squareList)
            {
                if (square.transform.position == new Vector3(source.transform.position.x + 1f, source.transform.position.y, source.transform.position.z))
                {
                    foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                    {
                        if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x + 0.5f, source.transform.position.y) && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear)
                        {
                            return true;
                        }
                    }

                }
            }
       
        }

        if(string.Equals(direction, GetComponent<GameScript>().left))
        {
            foreach (GameObject square in GetComponent<LevelCreation>().squareList)
            {
                if (square.transform.position == new Vector3(source.transform.position.x - 1f, source.transform.position.y, source.transform.position.z))
                {
                    foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                    {
                        if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x - 0.5f, source.transform.position.y) && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
                        {
                            return true;
                        }
                    }

                }
            }

        }

        if(string.Equals(direction, GetComponent<GameScript>().up))
        {
            foreach (GameObject square in GetComponent<LevelCreation>().squareList)
            {
                if (square.transform.position == new Vector3(source.transform.position.x, source.transform.position.y + 1f, source.transform.position.z))
                {
                    foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                    {
                        if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x, source.transform.position.y + 0.5f) && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
                        {
                            return true;
                        }
                    }

                }
            }

        }

        if(string.Equals(direction, GetComponent<GameScript>().down))
        {
            foreach (GameObject square in GetComponent<LevelCreation>().squareList)
            {
                if (square.transform.position == new Vector3(source.transform.position.x, source.transform.position.y - 1f, source.transform.position.z))
                {
                    foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                    {
                        if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x, source.transform.position.y - 0.5f) && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
                        {
                            return true;
                        }
                    }

                }
            }

        }

        // Reached when the neighbour is missing, already Filled or Static, or its wall is not
        // Clear.
        return false;
    }
    /// <summary>
    /// A win means every square is Filled or Static; a board with no Clear squares passes at once.
    /// </summary>
    bool checkWin()
    {
        foreach(GameObject square in GetComponent<LevelCreation>().squareList)
        {
            if(square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Entered only after checkPath has found an open first step. Each call fills one more square
    /// and recurses from it; when the next step is blocked, the slide ends and Traverse continues
    /// the search from the last square. Example: starting at x=0 with open walls and Clear squares
    /// at x=1 and x=2 but a closed wall at x=2.5, squares 1 and 2 are filled and Traverse starts at
    /// x=2.
    /// </summary>
    private void moveRight(GameObject source)
    {
        foreach (GameObject square in GetComponent<LevelCreation>().squareList)
        {
            if (square.transform.position == new Vector3(source.transform.position.x + 1f, source.transform.position.y, source.transform.position.z))
            {
                foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                {
                    if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x + 0.5f, source.transform.position.y) && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear)
                    {
                        square.GetComponent<SquareScript>().currentState = SquareScript.State.Filled;
                        moveRight(square);
                        // The return ends the scan, so the slide continues only from the square
                        // just filled and Traverse is reached once per slide.
                        return;
                    }
                }

            }
        }
        Traverse(source);
    }

    /// <summary>
    /// Mirrors moveRight toward lower x; moveUp and moveDown do the same along y.
    /// </summary>
    private void moveLeft(GameObject source)
    {
        foreach (GameObject square in GetComponent<LevelCreation>().squareList)
        {
            if (square.transform.position == new Vector3(source.transform.position.x - 1f, source.transform.position.y, source.transform.position.z))
            {
                foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                {
                    if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x - 0.5f, source.transform.position.y) && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear)
                    {
                        square.GetComponent<SquareScript>().currentState = SquareScript.State.Filled;
                        moveLeft(square);
                        return;
                    }
                }

            }
        }
        Traverse(source);
    }

    private void moveUp(GameObject source)
    {
        foreach (GameObject square in GetComponent<LevelCreation>().squareList)
        {
            if (square.transform.position == new Vector3(source.transform.position.x, source.transform.position.y + 1f, source.transform.position.z))
            {
                foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                {
                    if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x, source.transform.position.y + 0.5f) && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear)
                    {
                        square.GetComponent<SquareScript>().currentState = SquareScript.State.Filled;
                        moveUp(square);
                        return;
                    }
                }

            }
        }
        Traverse(source);
    }

    private void moveDown(GameObject source)
    {
        foreach (GameObject square in GetComponent<LevelCreation>().squareList)
        {
            if (square.transform.position == new Vector3(source.transform.position.x, source.transform.position.y - 1f, source.transform.position.z))
            {
                foreach (GameObject wall in GetComponent<LevelCreation>().wallList)
                {
                    if ((Vector2)wall.transform.position == new Vector2(source.transform.position.x, source.transform.position.y - 0.5f) && square.GetComponent<SquareScript>().currentState == SquareScript.State.Clear && wall.GetComponent<WallScript>().currentState == WallScript.State.Clear)
                    {
                        square.GetComponent<SquareScript>().currentState = SquareScript.State.Filled;
                        moveDown(square);
                        return;
                    }
                }

            }
        }
        Traverse(source);
    }

    /// <summary>
    /// Clears the squares filled by the slide from a to b, including b but not a, and pops b from
    /// moves. It walks squareList by index, so the list must be in row order: x rises along a row,
    /// rows run from high y to low y, and each row holds CurrentDimension squares. Example: with
    /// dimension 4, a at index 1 and b at index 9 below it, the loop clears 9 and then 5, and stops
    /// when 9 - 4*2 reaches 1.
    /// </summary>
    private void undoSlide(GameObject a, GameObject b)
    {
        b.GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
        int aIndex = GetComponent<LevelCreation>().squareList.IndexOf(a);
        int bIndex = GetComponent<LevelCreation>().squareList.IndexOf(b);
        int count = 1;
        // a is left of b, so the slide ran right and the filled squares lie at lower indices, down
        // to a's index.
        if(a.transform.position.x < b.transform.position.x)
        {
            while(aIndex != bIndex-count)
            {
                GetComponent<LevelCreation>().squareList[bIndex-count].GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
                count++;
            }
        }

        else if (a.transform.position.x > b.transform.position.x)
        {
            while (aIndex != bIndex+count)
            {
                GetComponent<LevelCreation>().squareList[bIndex + count].GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
                count++;
            }
        }

        else if (a.transform.position.y < b.transform.position.y)
        {
            // a is below b, so the slide went up; each square lower on the grid sits a whole row
            // later in the list, hence steps of CurrentDimension.
            while (aIndex != bIndex+(LevelManager.CurrentDimension*count))
            {
                GetComponent<LevelCreation>().squareList[bIndex+(LevelManager.CurrentDimension * count)].GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
                count++;
            }
        }
        else if (a.transform.position.y > b.transform.position.y)
        {
            while (aIndex != bIndex - (LevelManager.CurrentDimension * count))
            {
                GetComponent<LevelCreation>().squareList[bIndex - (LevelManager.CurrentDimension * count)].GetComponent<SquareScript>().currentState = SquareScript.State.Clear;
                count++;
            }
        }

        // Only Clear squares are ever entered, so a square appears in moves at most once and
        // Remove takes out this entry.
        moves.Remove(b);
    }
}
