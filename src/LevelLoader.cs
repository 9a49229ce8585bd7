using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

[XmlRoot("LevelCollection")]
public class LevelSaveManager
{

    [XmlArray("Levels"), XmlArrayItem("Level")]
    public List<Level> Levels = new List<Level>();

    public LevelSaveManager()
    {
        // The static path is set only when an instance is built, so the user-content methods need
        // a LevelSaveManager made first.
        platformPath = Application.persistentDataPath;
    }
    #region Conversion
    /// <summary>
    /// Converts XML to C# object
    /// </summary>
    public static LevelSaveManager LoadFromText(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LevelSaveManager));
        return serializer.Deserialize(new StringReader(text)) as LevelSaveManager;
    }
    #endregion

    #region Load
    /// <summary>
    /// Loads the generated Resources file depending on dimension
    /// </summary>
    /// <param name="name">Name of the resource file</param>
    public static LevelSaveManager LoadGameLevels(string name)
    {
        // Resources.Load takes the name without extension, as in "Levels-5x5".
        TextAsset _xml = Resources.Load<TextAsset>(name);

        if (_xml != null)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LevelSaveManager));

            StringReader reader = new StringReader(_xml.ToString());
            var serializedData = serializer.Deserialize(reader) as LevelSaveManager;
            reader.Close();
            return serializedData;
        }
        // A null result means the resource was not found, and callers have to check for it.
        return null;
    }
    #endregion

    static string userCreatedContentPath = "/UserCreatedContent/";
    //Android path: Application.persistentDataPath + userCreatedContentPath

    static string platformPath;


    /// <summary>
    /// Loads the Levels.xml file if it already exists, created in the platform
    /// </summary>
    public static LevelSaveManager LoadUserCreatedLevels()
    {
        // The folder is created if missing, so a first run without a file returns null.
        if (!Directory.Exists(platformPath + userCreatedContentPath))
        {
            Directory.CreateDirectory(platformPath + userCreatedContentPath);
        }

        if (File.Exists(platformPath + userCreatedContentPath + "Levels.xml"))
        {
            var serializer = new XmlSerializer(typeof(LevelSaveManager));
            using (var load = new FileStream(platformPath + userCreatedContentPath + "Levels.xml", FileMode.Open))
            {
                return serializer.Deserialize(load) as LevelSaveManager;

            }
        }
        return null;
    }
    /// <summary>
    /// Save the currentLevel object as a Levels.xml file
    /// </summary>
    public void SaveUserCreatedLevels()
    {
        if (!Directory.Exists(platformPath + userCreatedContentPath))
        {
            Directory.CreateDirectory(platformPath + userCreatedContentPath);
        }
        var serializer = new XmlSerializer(typeof(LevelSaveManager));
        // FileMode.Create truncates, so the whole collection overwrites the earlier Levels.xml.
        using (var saveLevel = new FileStream(platformPath + userCreatedContentPath + "Levels.xml", FileMode.Create))
        {
            serializer.Serialize(saveLevel, this);
        }
    }
    /// <summary>
    /// A way to save the currentLevel which is the entire list of puzzles as a .xml file if coding into Unity editor
    /// </summary>
    /// <param name="dimension">Used in the parameter as a way to save the size for CurrentLevel</param>
    public void SaveGameLevels(string dimension)
    {
        var serializer = new XmlSerializer(typeof(LevelSaveManager));
        // This writes into the project's Resources folder, which is writable only when running
        // inside the editor.
        using (var saveLevel = new FileStream(Application.dataPath + "/Resources/Levels-" + dimension + "x" + dimension + ".xml", FileMode.Create))
        {
            serializer.Serialize(saveLevel, this);
        }
    }
    /// <summary>
    /// Returns an id that has not yet been used
    /// </summary>
    public int AvailableId()
    {
        // An empty list gives -1.
        int returnId = -1;
        int levels = Levels.Count;

        if (levels > 0)
        {
            bool valid = true;
            // Counting starts just after the first level's Id and stops at the first value no
            // level uses, so with Ids 3, 4 and 6 it returns 5.
            returnId = Levels[0].Id;
            while (valid)
            {
                returnId++;
                valid = false;
                for (int i = 0; i < levels; i++)
                {
                    if (Levels[i].Id == returnId)
                    {
                        valid = true;
                        break;
                    }
                }
            }
        }
        return returnId;
    }
    /// <summary>
    /// This is a very resource-intensive way to determine similar levels, using 4 rotations in total for EVERY level
    /// </summary>
    /// <param name="l">Level to compare</param>
    /// <param name="currentLevels">Levels to compare against</param>
    /// <returns>True if a rotation of the level already exists</returns>
    public static bool LevelAlreadyExists(Level l, LevelSaveManager currentLevels)
    {
        int start = 0; //used in rotate90
        int end = 1; //used in rotate90
        int increment = 1; //used in rotate90
        // A null level is given id 0, though a null level returns false before the id is ever
        // used.
        int id = l != null ? l.Id : 0;
        if (l != null)
        {
            if (currentLevels != null)
            {
                if (currentLevels.Levels.Count > 0)
                {
                    foreach (Level current in currentLevels.Levels)
                    { //for every level in dimensions
                        // A level with the same Id is skipped so a level is not matched against
                        // itself; only levels with equal Dimension are compared.
                        if (current.Id != id &&
                            current.Dimension == l.Dimension)
                        { //to prevent comparing the exact same level, use level id. This is needed for SPECIFIC levels
                            string currentRow = string.Empty; //Used in the scan
                            string rotatedRow = string.Empty; //Used for scanning
                            // Each candidate is checked at 0, 90, 180 and 270 degrees, row by row,
                            // and returns true on the first full match.
                            for (int k = 0; k <= 270; k += 90)
                            {
                                switch (k)
                                {//rotate90 values
                                    case 90:
                                        start = 0;
                                        end = current.Rows.Count;
                                        increment = 1;
                                        break;
                                    case 270:
                                        start = current.Rows.Count - 1;
                                        end = -1;
                                        increment = -1;
                                        break;
                                    default:
                                        break;
                                }
                                // The loop assumes l has as many rows as current, each as long as
                                // the row count, so the grid must be square.
                                for (int j = 0; j < current.Rows.Count; j++)
                                {
                                    currentRow = current.Rows[j].Value;
                                    rotatedRow = string.Empty;
                                    if (k == 0)
                                    { //base level
                                        rotatedRow = l.Rows[j].Value;
                                    }
                                    else if (k == 90)
                                    {
                                        for (int i = start; i < end; i += increment)
                                        {
                                            rotatedRow += l.Rows[i].Value.ToCharArray()[end - 1 - j];
                                        }
                                    }
                                    else if (k == 180)
                                    {
                                        // The 180-degree turn is the row mirrored top to bottom
                                        // with its characters reversed.
                                        int newIndex = (l.Rows.Count - 1) - j;
                                        char[] charArray = l.Rows[newIndex].Value.ToCharArray();
                                        Array.Reverse(charArray);
                                        rotatedRow = new string(charArray);
                                    }
                                    else if (k == 270)
                                    {
                                        // The 270-degree turn reads column j from the bottom row
                                        // up.
                                        for (int i = start; i > end; i += increment)//needs to be reverse
                                        {
                                            rotatedRow += l.Rows[i].Value.ToCharArray()[j];
                                        }
                                    }
                                    if (currentRow == rotatedRow)
                                    {
                                        if (j == current.Rows.Count - 1)
                                        {
                                            return true;
                                        }
                                    }
                                    else//if the rows ever does not match, then the current level broke and moves on to check the next one
                                    {
                                        // The first row that differs drops this rotation and moves
                                        // on to the next angle.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Loads a level collection from a Resources text file
    /// </summary>
    /// <param name="name">Name of the resource file</param>
    public static LevelSaveManager LoadFromResources(string name)
    {
        // The same as LoadGameLevels, and it likewise returns null when the resource is missing.
        TextAsset _xml = Resources.Load<TextAsset>(name);
        XmlSerializer serializer = new XmlSerializer(typeof(LevelSaveManager));
        if (_xml != null)
        {

            StringReader reader = new StringReader(_xml.ToString());
            var serializedData = serializer.Deserialize(reader) as LevelSaveManager;
            reader.Close();
            return serializedData;
        }
        return null;
    }
    public static LevelSaveManager Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(LevelSaveManager));
        // FileMode.Open throws if the file at path does not exist.
        using (var stream = new FileStream(path, FileMode.Open))
        {
            return serializer.Deserialize(stream) as LevelSaveManager;
        }
    }

    public void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(LevelSaveManager));
        using (var stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }
}

public class Level
{
    [XmlAttribute("Id")]
    public int Id { get; set; }
    [XmlAttribute("StartingTileIndex")]
    public int StartingTileIndex { get; set; }
    [XmlElement("Dimension")]
    public string Dimension { get; set; }
    [XmlArray("Layout"), XmlArrayItem("Row")]
    public List<Row> Rows = new List<Row>(); //Literal layout of the level
    [XmlElement("Number_Of_Empty_Tiles")]
    public int Number_Of_Empty_Tiles { get; set; }
    [XmlElement("Number_Of_Solutions")]
    public int Number_Of_Solutions { get; set; }
    [XmlElement("Number_Of_Walls")]
    public int Number_Of_Walls { get; set; }
}
public class Row
{
    [XmlAttribute("Type")]
    public string Type { get; set; }
    [XmlText]
    public string Value { get; set; }
}
