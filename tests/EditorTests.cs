using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests {
	// Opens the editor after 5x5 is chosen at the title; Editor also chooses 5 in SizeDrop.
	const string Open = "wait 0.2\nclick 5x5\nwait 0.5\nscene editor\nwait 0.2\n", Editor = Open + "select SizeDrop 5\n";
	const string Gap = "         ", Clear = "o o o o o", Shut = "X X X X X";

	// Chooses level n and loads it, waiting for its tiles to fall into place.
	static string Load(int n) { return $"select IndexDrop {n}\ntype Index {n}\nclick Select\nclick Load\nwait 2\n"; }

	// Right clicks over every X, | and - of a board drawn as show prints it.
	static string Marks(string[] board) {
		string s = "";
		for (int r = 0; r < board.Length; r++)
			for (int c = 0; c < board[r].Length; c++)
				if ("X|-".Contains(board[r][c])) s += FormattableString.Invariant($"rclick {c / 2f} {-r / 2f}\n");
		return s;
	}

	static GameObject Game { get { return GameObject.Find("Game"); } }
	static List<Dropdown.OptionData> Indexes { get { return GameObject.Find("IndexDrop").GetComponent<Dropdown>().options; } }

	// A 5x5 level file of blank boards 0 to 10 with the given rows of level 3.
	static Play WithLevel3(params (int row, string value)[] rows) {
		var play = new Play();
		var set = new LevelSaveManager();
		for (int id = 0; id <= 10; id++) set.Levels.Add(Play.Blank(5, id));
		foreach (var (row, value) in rows) set.Levels[3].Rows[row].Value = value;
		set.Save(play.LevelFile(5));
		return play;
	}

	[Fact]
	public void ChoosingASizeFillsIndexDropFromThatSizesFile() {
		using var play = new Play();
		var set = new LevelSaveManager();
		for (int id = 0; id <= 14; id++) set.Levels.Add(Play.Blank(6, id));
		set.Save(play.LevelFile(6));
		play.Run(Editor + "select SizeDrop 6\n");
		Assert.Equal(6, LevelManager.CurrentDimension);
		Assert.Equal(Enumerable.Range(1, 14).Select(i => i.ToString()), Indexes.Select(o => o.text));
		Assert.Equal(15, Game.GetComponent<LevelCreation>().loadedLevels.Levels.Count);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void LoadBuildsTheChosenLevel() {
		using var play = WithLevel3((0, "E,E.E.E.E"), (3, ". . , . ."), (8, "E.E.E.E.F"));
		string shown = play.Run(Editor + Load(3) + "show\n");
		Assert.Equal(new[] { "o|o o o o", Gap, Clear, "    -    ", Clear, Gap, Clear, Gap, "o o o o  " }, PlayTests.Board(shown));
		Assert.Equal(25, Game.GetComponent<LevelCreation>().squareList.Count);
		Assert.Equal(40, Game.GetComponent<LevelCreation>().wallList.Count);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void RightClicksMakeTilesStaticAndWallsFilled() {
		string[] board = { "X|o o o o", "    -    ", Clear, Gap, Clear, Gap, Clear, Gap, "o o o o X" };
		using var play = new Play();
		string shown = play.Run(Editor + Load(1) + Marks(board) + "show\n");
		Assert.Equal(board, PlayTests.Board(shown));
		LevelCreation creation = Game.GetComponent<LevelCreation>();
		Assert.Equal(new[] { 0, 24 }, creation.squareList.Select((g, i) => (g, i)).Where(t => t.g.GetComponent<SquareScript>().currentState == SquareScript.State.Static).Select(t => t.i));
		Assert.Equal(2, creation.wallList.Count(g => g.GetComponent<WallScript>().currentState == WallScript.State.Filled));
		Assert.Equal(0, Engine.Exceptions);
	}

	// The number of ways Solve finds to win level 1 (blank) marked as drawn.
	static int Solutions(params string[] board) {
		using var play = new Play();
		play.Run(Editor + Load(1) + Marks(board) + "click Solve\n");
		Assert.Equal(0, Engine.Exceptions);
		return Game.GetComponent<Solvability>().solutions;
	}

	[Fact]
	public void SolveCountsTheWaysToWinTheBoardAsItStands() {
		Assert.Equal(32, Solutions(Clear, Gap, Clear, Gap, Clear, Gap, Clear, Gap, Clear));
		// One clear tile is won where it stands.
		Assert.Equal(1, Solutions(Shut, Gap, Shut, Gap, "X X o X X", Gap, Shut, Gap, Shut));
		// A strip is won by one slide from either end.
		Assert.Equal(2, Solutions(Clear, Gap, Shut, Gap, Shut, Gap, Shut, Gap, Shut));
		// A block of two by two is won from each corner going either way round.
		Assert.Equal(8, Solutions("o o X X X", Gap, "o o X X X", Gap, Shut, Gap, Shut, Gap, Shut));
		// A wall parts the strip, and no slide crosses it.
		Assert.Equal(0, Solutions("o o|o o o", Gap, Shut, Gap, Shut, Gap, Shut, Gap, Shut));
	}

	[Fact]
	public void SaveAddsTheBoardAsANewLevel() {
		using var play = new Play();
		play.Run(Editor + Load(1) + Marks(new[] { Shut, Gap, Shut, Gap, "X X o|X X", "    -    ", Shut, Gap, Shut }) + "click Solve\nclick Save\n");
		LevelSaveManager file = LevelSaveManager.Load(play.LevelFile(5));
		Assert.Equal(Enumerable.Range(0, 12), file.Levels.Select(l => l.Id));
		Level saved = file.Levels[11];
		Assert.Equal("5X5", saved.Dimension);
		Assert.Equal(new[] { "F.F.F.F.F", ". . . . .", "F.F.F.F.F", ". . . . .", "F.F.E,F.F", ". . , . .", "F.F.F.F.F", ". . . . .", "F.F.F.F.F" }, saved.Rows.Select(r => r.Value));
		Assert.Equal((1, 12, 1, 2), (saved.Number_Of_Solutions, saved.StartingTileIndex, saved.Number_Of_Empty_Tiles, saved.Number_Of_Walls));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void ALoadedLevelsHolesAndWallsReachSolveAndSave() {
		// Four clear tiles, B A over C D, with a wall between B and D: won from B or D only.
		string[] rows = { "E.E.F,F.F", ". , . . .", "E.E.F.F.F", ". . . . .", "F.F.F.F.F", ". . . . .", "F.F.F.F.F", ". . . . .", "F.F.F.F.F" };
		using var play = WithLevel3(rows.Select((value, row) => (row, value)).ToArray());
		play.Run(Editor + Load(3) + "click Solve\nclick Save\n");
		Assert.Equal(2, Game.GetComponent<Solvability>().solutions);
		Assert.Equal(rows, LevelSaveManager.Load(play.LevelFile(5)).Levels[11].Rows.Select(r => r.Value));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void RandomizeLevelMarksABoardWithNoTileShutIn() {
		using var play = new Play();
		string shown = play.Run(Editor + Load(1) + "click Randomize\nshow\n");
		LevelCreation creation = Game.GetComponent<LevelCreation>();
		void Check(string[] board) {
			int tiles = creation.squareList.Count(g => g.GetComponent<SquareScript>().currentState == SquareScript.State.Static);
			int walls = creation.wallList.Count(g => g.GetComponent<WallScript>().currentState == WallScript.State.Filled);
			Assert.True(tiles + walls > 0);
			if (board != null) Assert.Equal(tiles + walls, string.Concat(board).Count(ch => "X|-".Contains(ch)));
			foreach (GameObject tile in creation.squareList) {
				Vector2 p = tile.transform.position;
				var around = creation.wallList.Where(w => ((Vector2)w.transform.position - p).magnitude < 0.6f).Select(w => w.GetComponent<WallScript>().currentState).ToList();
				if (tile.GetComponent<SquareScript>().currentState == SquareScript.State.Static)
					Assert.DoesNotContain(WallScript.State.Filled, around);
				else
					Assert.Contains(WallScript.State.Clear, around);
			}
		}
		Check(PlayTests.Board(shown));
		// The layout is random: more tries.
		for (int i = 0; i < 20; i++) {
			Game.GetComponent<GameScript>().resetField();
			Game.GetComponent<LevelGenerator>().RandomizeLevel();
			Check(null);
		}
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AutoGenerateAddsTenNewSolvableLevels() {
		using var play = new Play();
		// Clicked while the loaded level's tiles still fall.
		play.Run(Editor + "type Index 1\nclick Select\nclick Load\nclick AutoGenerate\n");
		LevelSaveManager file = LevelSaveManager.Load(play.LevelFile(5));
		Assert.Equal(21, file.Levels.Count);
		foreach (Level l in file.Levels.Skip(11)) {
			Assert.True(l.Number_Of_Solutions > 0);
			Assert.False(LevelSaveManager.LevelAlreadyExists(l, file));
		}
		Assert.Equal(20, Indexes.Count);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TypingALevelNumberEnablesLoadOnlyForAStoredLevel() {
		using var play = new Play();
		// The size chosen at the title holds until SizeDrop changes.
		play.Run(Open);
		Button load = GameObject.Find("Load").GetComponent<Button>();
		bool Typed(string n) {
			GameObject.Find("Index").GetComponent<Text>().text = n;
			GameObject.Find("Select").GetComponent<Button>().onClick.Invoke();
			return load.interactable;
		}
		// Typed n is stored entry n - 1; the file holds entries 0 to 10.
		Assert.False(load.interactable);
		Assert.False(Typed("0"));
		Assert.False(Typed("12"));
		Assert.True(Typed("11"));
		Assert.Equal(0, Engine.Exceptions);
	}
}
