/*
 * Checks how level sets and player progress persist: XML round trips, id allocation, duplicate
 * detection by rotation, and SaveData's completion records. Each test that touches disk first
 * builds a Folder, so its saves land in an empty temporary directory with Play's state reset, and
 * Dispose puts the old persistent path back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0011

public class SaveTests {
	// The game's state new and persistentDataPath a fresh folder, deleted afterwards.
	sealed class Folder : IDisposable {
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rook-tests", Guid.NewGuid().ToString("N"));
		readonly string old = Engine.PersistentDataPath;

		public Folder() {
			Play.Reset();
			Directory.CreateDirectory(Path);
			Engine.PersistentDataPath = Path;
		}

		public void Dispose() {
			Engine.PersistentDataPath = old;
			// An IOException here is dropped so a directory still held open does not fail an
			// otherwise passing test.
			try { Directory.Delete(Path, true); } catch (IOException) { }
		}
	}

	static Level Grid(int id, params string[] rows) {
		var l = new Level { Id = id, Dimension = "3X3" };
		foreach (string r in rows) l.Rows.Add(new Row { Value = r });
		return l;
	}

	static LevelSaveManager Set(params Level[] levels) {
		var s = new LevelSaveManager();
		s.Levels.AddRange(levels);
		return s;
	}

	static string Dump(LevelSaveManager s) {
		// Flattens a set to text so Assert.Equal compares contents, not object references; the 2X2
		// level below becomes "7 2X2 E,F/. ,/F.E".
		return string.Join(";", s.Levels.Select(l => l.Id + " " + l.Dimension + " " + string.Join("/", l.Rows.Select(r => r.Value))));
	}

	[Fact]
	public void LevelCollectionsRoundTripThroughFiles() {
		using var folder = new Folder();
		var set = Set(Play.Blank(5, 3), new Level { Id = 7, Dimension = "2X2", Rows = { new Row { Value = "E,F" }, new Row { Value = ". ," }, new Row { Value = "F.E" } } });
		string file = Path.Combine(folder.Path, "set.xml");
		set.Save(file);
		Assert.Equal(Dump(set), Dump(LevelSaveManager.Load(file)));
		Assert.Equal(Dump(set), Dump(LevelSaveManager.LoadFromText(File.ReadAllText(file))));

		// Null is expected while nothing has been saved to the fresh folder.
		Assert.Null(LevelSaveManager.LoadUserCreatedLevels());
		set.SaveUserCreatedLevels();
		Assert.True(File.Exists(Path.Combine(folder.Path, "UserCreatedContent", "Levels.xml")));
		Assert.Equal(Dump(set), Dump(LevelSaveManager.LoadUserCreatedLevels()));
	}

	[Fact]
	public void AvailableIdIsTheFirstFreeIdAfterTheFirstLevel() {
		// With ids 3, 4 and 6 the expected answer is 5, the first id above the first level's 3
		// that is not in use; an empty set gives -1.
		Assert.Equal(5, Set(Grid(3), Grid(4), Grid(6)).AvailableId());
		Assert.Equal(-1, Set().AvailableId());
	}

	[Fact]
	public void LevelAlreadyExistsFindsTurnsOfALayoutOnly() {
		Level l = Grid(0, "abc", "def", "ghi");
		Level mirror = Grid(1, "cba", "fed", "ihg");
		Level otherSize = Grid(1, "abc", "def", "ghi");
		otherSize.Dimension = "4X4";
		// Matches expected: the same rows under another id, and the turns by 90°
		// counter-clockwise, 180° and 90° clockwise; not a mirror alone, a 4X4 copy, or a copy
		// sharing id 0 with the tested level.
		Assert.True(LevelSaveManager.LevelAlreadyExists(l, Set(Grid(1, "abc", "def", "ghi"))));
		Assert.True(LevelSaveManager.LevelAlreadyExists(l, Set(mirror, Grid(1, "cfi", "beh", "adg"))));
		Assert.True(LevelSaveManager.LevelAlreadyExists(l, Set(Grid(1, "ihg", "fed", "cba"))));
		Assert.True(LevelSaveManager.LevelAlreadyExists(l, Set(Grid(1, "gda", "heb", "ifc"))));
		Assert.False(LevelSaveManager.LevelAlreadyExists(l, Set(mirror)));
		Assert.False(LevelSaveManager.LevelAlreadyExists(l, Set(otherSize)));
		Assert.False(LevelSaveManager.LevelAlreadyExists(l, Set(Grid(0, "abc", "def", "ghi"))));
	}

	[Fact]
	public void ProgressIsRecordedOnceClampedAndKeptAcrossLoads() {
		using var folder = new Folder();
		SaveData.SaveDataLoad();
		Assert.Single(Directory.GetFiles(folder.Path));
		Assert.Equal(0, SaveData.Count);
		// A repeated completion of the same level is recorded once; Blank(5, 3) is stored as id 3,
		// size 5X5, as the reload check shows.
		SaveData.LevelCompletion(Play.Blank(5, 3));
		SaveData.LevelCompletion(Play.Blank(5, 3));
		Assert.Equal(1, SaveData.Count);
		SaveData.LevelCompletion(Play.Blank(6, 3));
		PlayerProgress p = SaveData.PlayersProgress;
		p.UpdateHeartsEarned(1500);
		Assert.Equal(1000, p.HeartsEarned);
		p.UpdateHeartsEarned(-2000);
		Assert.Equal(0, p.HeartsEarned);
		p.UpdateHeartsEarned(7);
		SaveData.SavePlayerData();

		// Clearing the in-memory progress makes the reload prove the values came from the file.
		SaveData.PlayersProgress = null;
		SaveData.SaveDataLoad();
		Assert.Equal("3 5X5,3 6X6", string.Join(",", SaveData.SavedData.Select(c => c.Id + " " + c.Dimension)));
		Assert.Equal(7, SaveData.PlayersProgress.HeartsEarned);
	}

	[Fact]
	public void ASaveFileOfAnotherTypeIsRefused() {
		using var folder = new Folder();
		SaveData.SaveDataLoad();
		// Replaces the one save file with a serialized List<string>, a graph of the wrong type.
		using (var s = File.Create(Directory.GetFiles(folder.Path)[0]))
			new BinaryFormatter().Serialize(s, new List<string> { "x" });
		Assert.Throws<SerializationException>(() => SaveData.SaveDataLoad());
	}

	[Fact]
	public void LastLevelCompletedIsTheLatestCompletion() {
		using var folder = new Folder();
		SaveData.SaveDataLoad();
		Assert.Equal(0, SaveData.LastLevelCompleted());
		SaveData.LevelCompletion(Play.Blank(5, 3));
		SaveData.LevelCompletion(Play.Blank(6, 2));
		// With no filter the result is the latest completion's id, 2 from the 6X6 level; a size
		// filter gives that size's latest, or 0 when it has none.
		Assert.Equal(2, SaveData.LastLevelCompleted());
		Assert.Equal(3, SaveData.LastLevelCompleted("5X5"));
		Assert.Equal(0, SaveData.LastLevelCompleted("7X7"));
		// The latest by date, not the last in the list.
		Thread.Sleep(5);
		// The pause lets the clock move past the 6X6 completion before the first record is marked
		// again.
		SaveData.SavedData[0].PlatinumCompletion();
		Assert.Equal(3, SaveData.LastLevelCompleted());
	}
}
