/*
 * Colours a rook by the player's saved heart count and lights up six orbiting pieces to show
 * progress inside the current colour tier. Start fills the lookup tables and then calls
 * checkColor. checkColor picks the tier whose band holds the count, sets the rook's material and
 * layer, and passes the tier's lower bound to checkProgress. checkProgress resets all six orbits,
 * then for each 5 hearts above that bound has colorize paint one orbit in the next tier's
 * material. valueColors must be built before checkColor runs, because checkProgress looks up the
 * tier's name in it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RookColor : MonoBehaviour {

    public Material white;
    public Material red;
    public Material orange;
    public Material yellow;
    public Material green;
    public Material blue;
    public Material indigo;
    public Material bronze;
    public Material silver;
    public Material gold;

    private Dictionary<int, string> valueColors;
    private Dictionary<string, Material> stringMats;

    /// <summary>
    /// Lower bound of each tier in hearts, with white starting at 0. Each band runs from one bound
    /// to just below the next, so the bands from white to blue are 30 wide and those from indigo to
    /// silver are 35 wide. Gold has no upper bound.
    /// </summary>
    private int redNum = 30, orangeNum = 60, yellowNum = 90, greenNum = 120, blueNum = 150, indigoNum = 180, bronzeNum = 215, silverNum = 250, goldNum = 285;

    // Use this for initialization
    void Start () {
        // Keys are the tier bounds, so checkProgress can turn the bound it is given back into the
        // tier's name. The bounds are distinct, so Add never meets a duplicate key.
        valueColors = new Dictionary<int, string>();
        valueColors.Add(0, "white");
        valueColors.Add(redNum, "red");
        valueColors.Add(orangeNum, "orange");
        valueColors.Add(yellowNum, "yellow");
        valueColors.Add(greenNum, "green");
        valueColors.Add(blueNum, "blue");
        valueColors.Add(indigoNum, "indigo");
        valueColors.Add(bronzeNum, "bronze");
        valueColors.Add(silverNum, "silver");
        valueColors.Add(goldNum, "gold");

        stringMats = new Dictionary<string, Material>();
        stringMats.Add("white", white);
        stringMats.Add("red", red);
        stringMats.Add("orange", orange);
        stringMats.Add("yellow", yellow);
        stringMats.Add("green", green);
        stringMats.Add("blue", blue);
        stringMats.Add("indigo", indigo);
        stringMats.Add("bronze", bronze);
        stringMats.Add("silver", silver);
        stringMats.Add("gold", gold);

        // Runs only after both tables exist. Because checkColor is public, calling it again later
        // repaints the rook and its orbits from the current saved count.
        checkColor();
    }
    
    // Update is called once per frame
    void Update () {
		
	}

    public void checkColor()
    {
        int heartsEarned = SaveData.PlayersProgress.HeartsEarned;
        // The rook goes on layer 8 from the bronze tier up and on layer 0 below it; colorize gives
        // the same layer 8 to orbits it paints bronze, silver or gold.
        if (heartsEarned >= bronzeNum)
        {
            gameObject.layer = 8;
        }
        else
        {
            gameObject.layer = 0;
        }
        // Bands are tested from low to high. Example: 97 hearts fails the first three tests and
        // meets 90 <= 97 < 120, so the rook turns yellow and checkProgress(90, 97) runs. A
        // negative count matches no branch, leaving the material and the orbits as they were.
        if (heartsEarned >= 0 && heartsEarned < redNum)
        {
            GetComponent<Renderer>().material = white;
            checkProgress(0, heartsEarned);
        }
        else if (heartsEarned >= redNum && heartsEarned < orangeNum)
        {
            GetComponent<Renderer>().material = red;
            checkProgress(redNum, heartsEarned);
        }
        else if (heartsEarned >= orangeNum && heartsEarned < yellowNum)
        {
            GetComponent<Renderer>().material = orange;
            checkProgress(orangeNum, heartsEarned);
        }
        else if (heartsEarned >= yellowNum && heartsEarned < greenNum)
        {
            GetComponent<Renderer>().material = yellow;
            checkProgress(yellowNum, heartsEarned);
        }
        else if (heartsEarned >= greenNum && heartsEarned < blueNum)
        {
            GetComponent<Renderer>().material = green;
            checkProgress(greenNum, heartsEarned);
        }
        else if (heartsEarned >= blueNum && heartsEarned < indigoNum)
        {
            GetComponent<Renderer>().material = blue;
            checkProgress(blueNum, heartsEarned);
        }
        else if (heartsEarned >= indigoNum && heartsEarned < bronzeNum)
        {
            GetComponent<Renderer>().material = indigo;
            checkProgress(indigoNum, heartsEarned);
        }
        else if (heartsEarned >= bronzeNum && heartsEarned < silverNum)
        {
            GetComponent<Renderer>().material = bronze;
            checkProgress(bronzeNum, heartsEarned);
        }
        else if (heartsEarned >= silverNum && heartsEarned < goldNum)
        {
            GetComponent<Renderer>().material = silver;
            checkProgress(silverNum, heartsEarned);
        }
        else if (heartsEarned >= goldNum)
        {
            GetComponent<Renderer>().material = gold;
            checkProgress(goldNum, heartsEarned);
        }
    }

    private void checkRank(int color, int hearts)
    {   
        int difference = hearts - color;

        if (difference >= 25 && difference < 50)
        {
            transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
        }

        else if (difference >= 50 && difference < 75)
        {
            transform.GetChild(1).gameObject.GetComponent<Renderer>().enabled = true;
        }

        else if (difference >= 75)
        {
            transform.GetChild(2).gameObject.GetComponent<Renderer>().enabled = true;
        }

        else
        {
            for (int i = 0; i < 3; i++)
            {
                transform.GetChild(i).gameObject.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    private void checkProgress(int color, int hearts)
    {
        // All six orbits under child 0 are reverted and put on layer 0 first, so a lower count
        // than last time leaves no orbit still painted from an earlier call.
        for(int i = 0; i < 6; i++)
        {
            transform.GetChild(0).GetChild(i).GetChild(0).GetChild(0).gameObject.GetComponent<orbitColor>().revertColor();
            transform.GetChild(0).GetChild(i).GetChild(0).GetChild(0).gameObject.layer = 0;
        }
        // difference is the number of hearts gained within the tier. Each threshold below is
        // tested on its own, so every rank up to the highest reached is painted: a difference of
        // 17 paints ranks 0, 1 and 2.
        int difference = hearts - color;

        if (difference >= 5)
        {
            colorize(valueColors[color], 0);
        }

        if (difference >= 10)
        {
            colorize(valueColors[color], 1);
        }

        if (difference >= 15)
        {
            colorize(valueColors[color], 2);
        }

        if (difference >= 20)
        {
            colorize(valueColors[color], 3);
        }

        if (difference >= 25)
        {
            colorize(valueColors[color], 4);
        }

        // Only tiers from indigo up have a sixth rank. Their bands are 35 wide, so 30 extra hearts
        // still falls inside the band; below indigo the band is 30 wide and difference never gets
        // past 29.
        if (color >= indigoNum && difference >= 30)
        {
            colorize(valueColors[color], 5);
        }
    }

    /// <summary>
    /// Paints the orbit for a rank in the next tier's material and sets its layer. For white
    /// through green, one child is left out and the ranks after it move up by one; the skipped
    /// index is the tier's place in the order white, red, orange, yellow, green. Example: orange
    /// with ranks 0 to 2 paints children 0, 1 and 3 yellow. From blue up, the rank is the child
    /// index.
    /// </summary>
    private void colorize(string color, int rank)
    {
        if (color == "white")
        {
            transform.GetChild(0).GetChild(rank+1).GetChild(0).GetChild(0).GetComponent<Renderer>().material = red;
            transform.GetChild(0).GetChild(rank + 1).GetChild(0).GetChild(0).gameObject.layer = 0;
        }
        else if (color == "red")
        {
            if (rank >= 1)
            {
                transform.GetChild(0).GetChild(rank+1).GetChild(0).GetChild(0).GetComponent<Renderer>().material = orange;
                transform.GetChild(0).GetChild(rank + 1).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
            else
            {
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = orange;
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
        }
        else if (color == "orange")
        {
            if (rank >= 2)
            {
                transform.GetChild(0).GetChild(rank+1).GetChild(0).GetChild(0).GetComponent<Renderer>().material = yellow;
                transform.GetChild(0).GetChild(rank + 1).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
            else
            {
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = yellow;
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
        }
        else if (color == "yellow")
        {
            if (rank >= 3)
            {
                transform.GetChild(0).GetChild(rank+1).GetChild(0).GetChild(0).GetComponent<Renderer>().material = green;
                transform.GetChild(0).GetChild(rank + 1).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
            else
            {
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = green;
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
        }
        else if (color == "green")
        {
            if (rank >= 4)
            {
                transform.GetChild(0).GetChild(rank+1).GetChild(0).GetChild(0).GetComponent<Renderer>().material = blue;
                transform.GetChild(0).GetChild(rank + 1).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
            else
            {
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = blue;
                transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
            }
        }
        else if (color == "blue")
        {
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = indigo;
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
        }
        else if (color == "indigo")
        {
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = bronze;
            // Orbits painted bronze, silver or gold go on layer 8, the same layer the rook itself
            // uses from bronze up.
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 8;
        }
        else if (color == "bronze")
        {
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = silver;
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 8;
        }
        else if (color == "silver")
        {
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).GetComponent<Renderer>().material = gold;
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 8;
        }
        else if (color == "gold")
        {
            // Gold has no higher tier, so its orbits keep the colour revertColor gave them and
            // only their layer is set.
            transform.GetChild(0).GetChild(rank).GetChild(0).GetChild(0).gameObject.layer = 0;
        }
    }
}
