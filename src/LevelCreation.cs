/*
 * Builds the board for the chosen level from its row strings, animates it into place, and in the
 * editor turns the edited board back into a Level for saving. createLevel instantiates squares and
 * walls, gives the squares alternating materials and starts tileFall. tileFall reschedules itself
 * through Invoke one square at a time and calls wallFall after the last one. makeLevel reads
 * squareList and wallList in the same order createLevel filled them, so the two stay inverse to
 * each other. focusCamera and setParticleSystems place the camera and six particle systems for
 * boards of size 5, 6 or 7.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class LevelCreation : MonoBehaviour
{
    public Camera main;
    public GameObject square;
    public GameObject wall;
    public LevelSaveManager loadedLevels;

    /// <summary>
    /// Squares and walls are kept in the order their characters appear in the rows, and makeLevel
    /// relies on that order.
    /// </summary>
    public List<GameObject> squareList;
    public List<GameObject> wallList;
    /// <summary>
    /// Holds every object createLevel made, placeholders included, so the editor can destroy them
    /// all on a rebuild.
    /// </summary>
    public List<GameObject> combinedList;
    

    /// <summary>
    /// Index in squareList of the next square that tileFall animates.
    /// </summary>
    int tileIndex;

    public Material blackTile, whiteTile;

    public ParticleSystem white1, white2, white3, black1, black2, black3;

    void Start()
    {
        squareList = new List<GameObject>();
        wallList = new List<GameObject>();

        tileIndex = 0;

        loadedLevels = LevelManager.LoadedGameLevels;

        focusCamera();
        setParticleSystems();

        // Outside the editor the level is built at once; in the editor only the index dropdown is
        // filled here.
        if (SceneManager.GetActiveScene().name != "editor")
        {
            createLevel();
        }
        else
        {
            GetComponent<LevelManager>().loadIndexDropdown(GameObject.Find("IndexDrop").GetComponent<Dropdown>());
        }
    }

    void Update()
    {
        
    }

    public void createLevel()
    {
        // In the editor this can run more than once, so earlier tiles, walls and placeholders are
        // destroyed first.
        if (SceneManager.GetActiveScene().name == "editor")
        {
            loadedLevels = LevelManager.LoadedGameLevels;
            squareList.Clear();
            wallList.Clear();
            foreach (GameObject g in combinedList)
            {
                Destroy(g);
            }
            combinedList.Clear();
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Square"))
            {
                Destroy(g);
            }
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Wall"))
            {
                Destroy(g);
            }
        }

        // A board of size d has 2d - 1 rows: even rows hold squares with walls between them, and
        // odd rows hold only walls. For example, size 5 gives 9 rows, 5 of them with squares.
        for (int i = 0; i < LevelManager.CurrentDimension * 2 - 1; i++)
        {

            char[] tempTile = loadedLevels.Levels[LevelManager.CurrentIndex].Rows[i].Value.ToCharArray();

            for (int j = 0; j < tempTile.Length; j++)
            {
                // Character j of row i lands at (j/2, -i/2), so squares sit a whole unit apart and
                // walls halfway between. For example, row 0 "E.E.E.E.E" puts squares at x 0 to 4
                // and walls at x 0.5 to 3.5.
                if (i % 2 == 0)
                {
                    switch (tempTile[j])
                    {
                        case 'E':
                            GameObject e = Instantiate(square, new Vector3(j / 2f, -i / 2f, -8), Quaternion.identity);
                            squareList.Add(e);
                            combinedList.Add(e);
                            break;
                        case 'F':
                            GameObject s = Instantiate(square, new Vector3(j / 2f, -i / 2f, -8), Quaternion.identity);
                            // 'F' marks a fixed square; the editor also shows it red in its Static
                            // state.
                            s.GetComponent<boardObject>().myType = boardObject.Type.Static;
                            if (SceneManager.GetActiveScene().name == "editor")
                            {
                                s.GetComponent<SquareScript>().currentState = SquareScript.State.Static;
                                s.GetComponent<SpriteRenderer>().color = Color.red;
                            }
                            squareList.Add(s);
                            combinedList.Add(s);
                            break;
                        case '.':
                            GameObject w = Instantiate(wall, new Vector3(j / 2f, -i / 2f, -8), Quaternion.identity);
                            wallList.Add(w);
                            combinedList.Add(w);
                            break;
                        case ',':
                            // ',' is a filled wall, fixed in place and moved 0.35 down from its
                            // grid point, with its child renderer shown.
                            GameObject f = Instantiate(wall, new Vector3(j / 2f, ((-i / 2f) - .35f), -8), Quaternion.identity);
                            f.GetComponent<boardObject>().myType = boardObject.Type.Static;
                            if (SceneManager.GetActiveScene().name == "editor")
                            {
                                f.GetComponent<WallScript>().currentState = WallScript.State.Filled;
                                f.GetComponent<SpriteRenderer>().color = Color.red;
                            }
                            f.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                            wallList.Add(f);
                            combinedList.Add(f);
                            break;

                    }
                }
                else
                {
                    // Walls in odd rows lie between two rows of squares and are rotated 90
                    // degrees; the spaces written between them make no wall.
                    switch (tempTile[j])
                    {
                        case '.':
                            GameObject w = Instantiate(wall, new Vector3(j / 2f, (-i / 2f), -8), Quaternion.Euler(0, 0, 90));
                            wallList.Add(w);
                            combinedList.Add(w);
                            break;
                        case ',':
                            // Filled walls in these rows are moved 0.3 to the right instead of
                            // down.
                            GameObject f = Instantiate(wall, new Vector3((j / 2f) + .3f, -i / 2f, -8), Quaternion.Euler(0, 0, 90));
                            f.GetComponent<boardObject>().myType = boardObject.Type.Static;
                            if (SceneManager.GetActiveScene().name == "editor")
                            {
                                f.GetComponent<WallScript>().currentState = WallScript.State.Filled;
                                f.GetComponent<SpriteRenderer>().color = Color.red;
                            }
                            f.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
                            wallList.Add(f);
                            combinedList.Add(f);
                            break;
                        case ' ':
                            // A placeholder keeps combinedList in step with the spaces of the row
                            // string.
                            GameObject empty = new GameObject();
                            combinedList.Add(empty);
                            break;
                    }
                }
            }
        }


        bool flipper = false;
        for (int i = 0; i < squareList.Count; i++)
        {
            // Odd sizes alternate by index alone. Each row has an odd number of squares, so it
            // begins on the opposite material to the row above; size 5 puts white at index 0 and
            // black at index 5 below it.
            if (LevelManager.CurrentDimension % 2 != 0)
            {
                if (i % 2 == 0)
                {
                    squareList[i].GetComponent<Renderer>().material = whiteTile;
                }
                else
                {
                    squareList[i].GetComponent<Renderer>().material = blackTile;
                }
            }
            else
            {
                // 6 is the row length of a 6 x 6 board, so flipper changes at each row start and
                // rows begin on alternating materials: index 0 is white and index 6 is black.
                if (i % 6 == 0)
                {
                    flipper = !flipper;
                }
                if (flipper)
                {
                    if (i % 2 == 0)
                    {
                        squareList[i].GetComponent<Renderer>().material = whiteTile;
                    }
                    else
                    {
                        squareList[i].GetComponent<Renderer>().material = blackTile;
                    }
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        squareList[i].GetComponent<Renderer>().material = blackTile;
                    }
                    else
                    {
                        squareList[i].GetComponent<Renderer>().material = whiteTile;
                    }
                }
            }
        }
        // Stops an earlier drop still under way and resets the drop animation index, so a rebuild
        // starts from the first tile.
        CancelInvoke("tileFall");
        tileIndex = 0;
        // tileFall reschedules itself, so this one call starts the whole drop.
        tileFall();
    }

    void tileFall()
    {
        // Seconds between squares, smaller for the bigger boards, which have more squares.
        float speed = 0;

        switch (LevelManager.CurrentDimension)
        {
            case 5:
                speed = .04f;
                break;
            case 6:
                speed = .03f;
                break;
            case 7:
                speed = .02f;
                break;
        }

        // Clear squares move from z -8 to 0 with an overshoot, while static squares move away to z
        // 40 over 2 seconds.
        if (squareList[tileIndex].GetComponent<boardObject>().myType == boardObject.Type.Clear)
        {
            LeanTween.moveZ(squareList[tileIndex], 0, .5f).setEase(LeanTweenType.easeOutBack);
            tileIndex++;
        }
        else if (squareList[tileIndex].GetComponent<boardObject>().myType == boardObject.Type.Static)
        {
            LeanTween.moveZ(squareList[tileIndex], 40, 2);
            tileIndex++;
        }


        // After the last square has started moving, the fixed walls animate.
        if (tileIndex < squareList.Count)
        {
            Invoke("tileFall", speed);
        }
        else
        {
           
            wallFall();
        }

    }

    /// <summary>
    /// Only fixed walls move. Three tweens chained by delay take each one to z -0.1 over 0.3 s,
    /// then briefly to -0.225 and back, a small bounce between 0.3 and 0.4 s.
    /// </summary>
    void wallFall()
    {
        foreach (GameObject g in wallList)
        {
            if (g.GetComponent<boardObject>().myType == boardObject.Type.Static)
            {
                LeanTween.moveZ(g, -.1f, .3f);
                LeanTween.moveZ(g, -.225f, .05f).setEase(LeanTweenType.easeOutCirc).setDelay(.3f);
                LeanTween.moveZ(g, -.1f, .05f).setEase(LeanTweenType.easeOutCirc).setDelay(.35f);
            }
        }
    }

    /// <summary>
    /// Appends the current board as a new level under a fresh id and writes the list for this board
    /// size. makeLevel runs first, which also resets the player through GameScript.
    /// </summary>
    public void saveLevel()
    {
        Level tempLevel = makeLevel();

        tempLevel.Id = loadedLevels.AvailableId();
        tempLevel.Dimension = LevelManager.CurrentDimension + "X" + LevelManager.CurrentDimension;
        // List.IndexOf gives -1 if the start point is not among the squares.
        tempLevel.StartingTileIndex = squareList.IndexOf(GetComponent<Solvability>().startPoint);
        tempLevel.Number_Of_Solutions = GetComponent<Solvability>().solutions;


        int empty = 0;
        foreach (GameObject g in squareList)
        {
            // Only Clear squares count as empty; Filled squares are not counted, even though
            // makeLevel writes them as 'E'.
            if (g.GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
            {
                empty++;
            }
        }

        tempLevel.Number_Of_Empty_Tiles = empty;

        int filled = 0;
        foreach (GameObject g in wallList)
        {
            if (g.GetComponent<WallScript>().currentState == WallScript.State.Filled)
            {
                filled++;
            }
        }

        tempLevel.Number_Of_Walls = filled;

        loadedLevels.Levels.Add(tempLevel);
        loadedLevels.SaveGameLevels(LevelManager.CurrentDimension.ToString());

    }

    /// <summary>
    /// Centers the camera on x over the board and widens the field of view with the size. Squares
    /// span x 0 to d-1, so size 5 gives x 2, size 6 gives 2.5 and size 7 gives 3. Other sizes leave
    /// the camera unchanged.
    /// </summary>
    void focusCamera()
    {
        if (LevelManager.CurrentDimension == 5)
        {
            main.transform.position = new Vector3(2f, -10.6f, -10f);
            main.fieldOfView = 22;
        }

        if (LevelManager.CurrentDimension == 6)
        {
            main.transform.position = new Vector3(2.5f, -11.3f, -10f);
            main.fieldOfView = 25;
        }

        if (LevelManager.CurrentDimension == 7)
        {
            main.transform.position = new Vector3(3f, -12f, -10f);
            main.fieldOfView = 28;
        }
    }

    /// <summary>
    /// Places each white and black pair at the same spot left of, above and right of the board,
    /// with box shapes scaled to it. The side boxes are d tall and the top one d+3 wide, for
    /// example 5 and 8 for size 5. The right systems sit 1.5 past the last column, at x = d + 0.5.
    /// </summary>
    void setParticleSystems()
    {
        white1.Clear(); white2.Clear(); white3.Clear();
        black1.Clear(); black2.Clear(); black3.Clear();

        // ShapeModule is a handle on its system, so setting box through these locals changes the
        // systems themselves.
        ParticleSystem.ShapeModule w1 = white1.shape;
        ParticleSystem.ShapeModule w2 = white2.shape;
        ParticleSystem.ShapeModule w3 = white3.shape;
        ParticleSystem.ShapeModule b1 = black1.shape;
        ParticleSystem.ShapeModule b2 = black2.shape;
        ParticleSystem.ShapeModule b3 = black3.shape;


        if (LevelManager.CurrentDimension == 5)
        {

            Vector3 leftPos = new Vector3(-1.5f, -1.5f, -6);
            Vector3 middlePos = new Vector3(2, 1.5f, -6);
            Vector3 rightPos = new Vector3(5.5f, -1.5f, -6);
            Vector3 bigBox = new Vector3(1, 5, 1);
            Vector3 smallBox = new Vector3(8, 1, 1);

            white1.transform.position = leftPos; w1.box = bigBox;
            white2.transform.position = middlePos; w2.box = smallBox;
            white3.transform.position = rightPos; w3.box = bigBox;

            black1.transform.position = leftPos; b1.box = bigBox;
            black2.transform.position = middlePos; b2.box = smallBox;
            black3.transform.position = rightPos; b3.box = bigBox;

        }

        if (LevelManager.CurrentDimension == 6)
        {

            Vector3 leftPos = new Vector3(-1.5f, -2f, -6);
            Vector3 middlePos = new Vector3(2.5f, 1.5f, -6);
            Vector3 rightPos = new Vector3(6.5f, -2f, -6);
            Vector3 bigBox = new Vector3(1, 6, 1);
            Vector3 smallBox = new Vector3(9, 1, 1);

            white1.transform.position = leftPos; w1.box = bigBox;
            white2.transform.position = middlePos; w2.box = smallBox;
            white3.transform.position = rightPos; w3.box = bigBox;

            black1.transform.position = leftPos; b1.box = bigBox;
            black2.transform.position = middlePos; b2.box = smallBox;
            black3.transform.position = rightPos; b3.box = bigBox;

        }

        if (LevelManager.CurrentDimension == 7)
        {
            Vector3 leftPos = new Vector3(-1.5f, -2.5f, -6);
            Vector3 middlePos = new Vector3(3, 1.5f, -6);
            Vector3 rightPos = new Vector3(7.5f, -2.5f, -6);
            Vector3 bigBox = new Vector3(1, 7, 1);
            Vector3 smallBox = new Vector3(10, 1, 1);

            white1.transform.position = leftPos; w1.box = bigBox;
            white2.transform.position = middlePos; w2.box = smallBox;
            white3.transform.position = rightPos; w3.box = bigBox;

            black1.transform.position = leftPos; b1.box = bigBox;
            black2.transform.position = middlePos; b2.box = smallBox;
            black3.transform.position = rightPos; b3.box = bigBox;
        }

        // Running each system for one full duration before Play makes it appear already filled
        // with particles.
        white1.Simulate(white1.duration);
        white2.Simulate(white2.duration);
        white3.Simulate(white3.duration);
        black1.Simulate(black1.duration);
        black2.Simulate(black2.duration);
        black3.Simulate(black3.duration);

        white1.Play();
        white2.Play();
        white3.Play();
        black1.Play();
        black2.Play();
        black3.Play();
    }

    /// <summary>
    /// Delegates to LevelSaveManager to check l against the loaded levels.
    /// </summary>
    public bool checkDup(Level l)
    {
        return LevelSaveManager.LevelAlreadyExists(l, loadedLevels);
    }

    /// <summary>
    /// Writes the board back into row strings in createLevel's format. sqIndex and wallIndex simply
    /// advance through the lists, which works because createLevel filled them in the same character
    /// order. For size 5, row 0 uses walls 0 to 3 and row 1 uses walls 4 to 8.
    /// </summary>
    public Level makeLevel()
    {
        GetComponent<GameScript>().resetplayer();

        int length = LevelManager.CurrentDimension * 2 - 1;
        int sqIndex = 0;
        int wallIndex = 0;
        
        Level l = new Level();
        l.Dimension = LevelManager.CurrentDimension + "X" + LevelManager.CurrentDimension;

        for (int i = 0; i < length; i++)
        {
            string row = string.Empty;
            Row r = new Row();

            // Even rows alternate square and wall characters. Clear and Filled squares both become
            // 'E', so only Static squares come back as 'F'.
            if (i % 2 == 0)
            {
                for (int j = 0; j < length; j++)
                {
                    if (j % 2 == 0)
                    {
                        if (squareList[sqIndex].GetComponent<SquareScript>().currentState == SquareScript.State.Clear)
                            row += "E";
                        if (squareList[sqIndex].GetComponent<SquareScript>().currentState == SquareScript.State.Filled)
                            row += "E";
                        if (squareList[sqIndex].GetComponent<SquareScript>().currentState == SquareScript.State.Static)
                            row += "F";
                        sqIndex++;
                    }
                    else
                    {
                        if (wallList[wallIndex].GetComponent<WallScript>().currentState == WallScript.State.Clear)
                            row += ".";
                        if (wallList[wallIndex].GetComponent<WallScript>().currentState == WallScript.State.Filled)
                            row += ",";
                        wallIndex++;
                    }

                }
            }
            else
            {
                // Odd rows hold d walls separated by single spaces, such as ". , . . ." for size
                // 5, which keeps the 2d - 1 length.
                for (int j = 0; j < LevelManager.CurrentDimension; j++)
                {
                    if (wallList[wallIndex].GetComponent<WallScript>().currentState == WallScript.State.Clear)
                        row += ".";
                    if (wallList[wallIndex].GetComponent<WallScript>().currentState == WallScript.State.Filled)
                        row += ",";
                    if (j != (LevelManager.CurrentDimension - 1))
                        row += " ";
                    wallIndex++;
                }
            }



            r.Value = row;
            l.Rows.Add(r);
        }

        return l;

    }
}
