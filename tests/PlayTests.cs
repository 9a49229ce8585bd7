/*
 * Plays the game's scenes through Play's command scripts and checks what show prints, the scene
 * objects and the saved progress. The tests cover the title's size buttons, the look and scrolling
 * of level select, the falling board, the rook's tap and swipes, standing walls, Reset, wins,
 * hearts, ranks, and the Next and LS buttons. Board cuts the last printed board out of the output;
 * Board, Level1 and Spiral are also used by the other test classes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests {
	// Opens 5x5 level 1 and waits for its tiles to fall into place.
	internal const string Level1 = "wait 0.2\nclick 5x5\nwait 0.1\nclick 1\nwait 1.8\n";
	// Wins a blank 5x5 board with a spiral from the top left corner.
	internal const string Spiral = "tap 0 0\nwait 0.3\nswipe right\nswipe down\nswipe left\nswipe up\nswipe right\nswipe down\nswipe left\nswipe up\nswipe right\nwait 1.5\n";
	/// <summary>
	/// A 5x5 board prints as nine lines: tile rows like Blank alternate with the wall rows between
	/// them, which are empty like Gap.
	/// </summary>
	const string Blank = "o o o o o", Gap = "         ";

	// The rows of the last board that show printed.
	internal static string[] Board(string shown) {
		// Whitespace is trimmed before the bars, so the spaces inside a row, as in a Gap row, are
		// kept.
		var rows = shown.Split('\n').Where(l => l.StartsWith("|")).Select(l => l.Trim().Trim('|')).ToArray();
		// Two shows of a 5x5 board give 18 rows, and skipping 9 keeps the second; with fewer than
		// nine rows the negative count skips nothing.
		return rows.Skip(rows.Length - 9).ToArray();
	}

	// Level 1 of 5x5 with a standing wall under the top left tile.
	static Play WallLevel() {
		var play = new Play();
		var set = new LevelSaveManager();
		for (int id = 0; id <= 10; id++) set.Levels.Add(Play.Blank(5, id));
		// Odd rows hold the walls between tile rows; the comma stands a wall under the first tile,
		// which show prints as -.
		set.Levels[1].Rows[1].Value = ", . . . .";
		set.Save(play.LevelFile(5));
		return play;
	}

	[Fact]
	public void SixAndSevenStayShutForANewPlayer() {
		using var play = new Play();
		string shown = play.Run("wait 0.2\nclick 6x6\nwait 0.1\nclick 7x7\nwait 0.1\nshow\nclick 5x5\nwait 0.1\nshow\n");
		// The first show is still on the title, so the clicks on 6x6 and 7x7 opened nothing for a
		// player with no wins.
		Assert.True(shown.StartsWith("scene title"), shown);
		Assert.Contains("scene levelSelect3D", shown);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void LevelSelectShowsLockedOpenAndCompletedLevels() {
		using var play = new Play(30);
		string Look(int n) => GameObject.Find(n.ToString()).GetComponent<Renderer>().material.name;
		string shown = play.Run("wait 0.2\nclick 5x5\nwait 0.3\nshow\n");
		Assert.Contains("Header: 5 x 5", shown);
		Assert.Equal(new[] { "light", "locked", "locked" }, new[] { Look(1), Look(2), Look(11) });
		play.Run(Level1 + Spiral + "click LS\nwait 0.3\n");
		// Before any win only level 1 was light; winning it marks it completed and opens 2 and 11
		// as dark, while 21 stays locked.
		Assert.Equal(new[] { "light completed", "dark", "dark", "locked" }, new[] { Look(1), Look(2), Look(11), Look(21) });
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void ADragScrollsTheLevelSelect() {
		using var play = new Play();
		play.Run("wait 0.2\nclick 5x5\nwait 0.1\n");
		float start = Camera.main.transform.position.y;
		// Each Run starts the game afresh, so every drag is measured from the same camera start.
		play.Run("wait 0.2\nclick 5x5\nwait 0.1\ndrag 100\n");
		Assert.True(Camera.main.transform.position.y < start);
		play.Run("wait 0.2\nclick 5x5\nwait 0.1\ndrag -100\n");
		Assert.True(Camera.main.transform.position.y > start);
		// A drag shorter than a tenth of the screen does not scroll.
		play.Run("wait 0.2\nclick 5x5\nwait 0.1\ndrag 20\n");
		Assert.Equal(start, Camera.main.transform.position.y);
		// One that passes it near its end scrolls for a few frames, short of the lowest point.
		play.Run("wait 0.2\nclick 5x5\nwait 0.1\ndrag 90\n");
		Assert.InRange(Camera.main.transform.position.y, -3.2f, start - 0.5f);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void MenuGoesBackToTheTitleAndALevelButtonOpensItsLevel() {
		using var play = new Play();
		string shown = play.Run("wait 0.2\nclick 5x5\nwait 0.1\nclick Menu\nwait 0.1\nshow\nclick 5x5\nwait 0.1\nclick 3\nwait 0.1\nshow\n");
		Assert.Contains("scene title", shown);
		Assert.Contains("scene level\nFooter: level 3", shown);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void TheBoardFallsIntoPlaceAndOnlyTheFirstTapDropsTheRook() {
		using var play = new Play();
		string shown = play.Run(Level1 + "show\ntap 0 0\ntap 2 -2\nwait 0.5\nshow\n");
		// show output begins with a scene line, so cutting at the last one keeps only the first
		// show, taken before any tap.
		Assert.Equal(new[] { Blank, Gap, Blank, Gap, Blank, Gap, Blank, Gap, Blank }, Board(shown.Substring(0, shown.LastIndexOf("scene"))));
		Assert.All(GameObject.FindGameObjectsWithTag("Square"), s => Assert.Equal(0f, s.transform.position.z));
		Assert.Equal(new[] { "R o o o o", Gap, Blank }, Board(shown).Take(3));
		// The second tap, on the middle tile, placed no second rook.
		Assert.Single(string.Concat(Board(shown)), c => c == 'R');
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void SwipesSlideTheRookInOrderDropTheTilesLeftAndSkipImpossibleMoves() {
		using var play = new Play();
		string shown = play.Run(Level1 + "tap 0 0\nswipe up\nswipe right\nswipe down\nwait 1\nshow\n");
		// Swipe up from the top row is skipped; right takes the rook to column 4 and down to the
		// corner, dropping the top row and the last column behind it.
		Assert.Equal(new[] { Gap, Gap, "o o o o  ", Gap, "o o o o  ", Gap, "o o o o  ", Gap, "o o o o R" }, Board(shown));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AStandingWallStopsTheRookAndTipsWhenTheTileBesideItDrops() {
		using var play = WallLevel();
		string shown = play.Run(Level1 + "show\ntap 0 0\nswipe down\nswipe right\nwait 0.8\nshow\n");
		Assert.Equal("-        ", Board(shown.Substring(0, shown.LastIndexOf("scene")))[1]);
		// Swipe down is blocked by the wall, so the rook goes right along the top row; once the
		// tile beside the wall drops, row 1 no longer shows the wall.
		Assert.Equal(new[] { "        R", Gap, Blank }, Board(shown).Take(3));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void ResetPutsTheLevelBackAsBeforeTheRookWasPlaced() {
		using var play = WallLevel();
		string shown = play.Run(Level1 + "show\ntap 0 0\nswipe right\nswipe down\nwait 1\nclick Reset\nwait 0.5\nshow\ntap 2 -2\nwait 0.5\nshow\n");
		// Searching from 10 passes the scene line at the start, so this cut ends at the second
		// show and keeps the first board; the cut at the last scene line keeps the board after
		// Reset.
		string[] before = Board(shown.Substring(0, shown.IndexOf("scene", 10)));
		string[] reset = Board(shown.Substring(0, shown.LastIndexOf("scene")));
		Assert.Equal(before, reset);
		Assert.Equal("o o R o o", Board(shown)[4]);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AFirstWinRecordsTheLevelAndEarnsAHeartARepeatWinDoesNot() {
		using var play = new Play();
		string shown = play.Run(Level1 + Spiral + "wait 2\nshow\n");
		Assert.Contains("Footer: level 1\nHearts: 1\n", shown);
		Assert.DoesNotContain("Rank", shown);
		// Loading again reads the save folder, so the heart and the completed level were written
		// to it.
		SaveData.SaveDataLoad();
		Assert.Equal(1, SaveData.PlayersProgress.HeartsEarned);
		Assert.Equal(new[] { 1 }, SaveData.PlayersProgress.CompletedLevels.Select(l => l.Id));
		// Run resets the static state but keeps this Play's save folder, so this second win of
		// level 1 is a repeat.
		shown = play.Run(Level1 + Spiral + "wait 2\nshow\n");
		Assert.All(Board(shown), r => Assert.Equal(Gap, r));
		Assert.Contains("Hearts: 1\n", shown);
		Assert.Equal(1, SaveData.PlayersProgress.HeartsEarned);
		Assert.Single(SaveData.PlayersProgress.CompletedLevels);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void ReplayingTheLastLevelShowsNoNext() {
		using var play = new Play(100);
		play.Run("wait 0.1\n");
		SaveData.PlayersProgress.NewCompletedLevel(new CompletedLevel(100, "5X5"));
		SaveData.SavePlayerData();
		play.Run("wait 0.2\nclick 5x5\nwait 1.2\nclick 100\nwait 1.8\n" + Spiral + "wait 1\n");
		// Level 100 is the last in this file, and Next stays at an x of 150, which this test takes
		// as not shown.
		Assert.Equal(150f, GameObject.Find("Next").transform.localPosition.x);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void EveryFifthHeartRanksTheRookUp() {
		using var play = new Play();
		play.Run("wait 0.1\n");
		SaveData.PlayersProgress.UpdateHeartsEarned(4);
		SaveData.SavePlayerData();
		// With four hearts saved, this first win makes five.
		string shown = play.Run(Level1 + Spiral + "show\n");
		Assert.Contains("Rank: rank up", shown);
		Transform marker = GameObject.Find("Rook").transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0);
		Assert.Equal("red", marker.GetComponent<Renderer>().material.name);
		Assert.Equal(5, SaveData.PlayersProgress.HeartsEarned);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void NextBuildsTheFollowingLevelInPlace() {
		using var play = new Play();
		// Next is clicked as soon as it shows, while the rook still falls from the win.
		string shown = play.Run(Level1 + Spiral + "wait 0.3\nclick Next\nwait 0.6\ntap 0 0\nwait 1.5\nshow\n");
		Assert.Contains("scene level\nFooter: level 2", shown);
		Assert.Equal(new[] { "R o o o o", Gap, Blank }, Board(shown).Take(3));
		// One board's worth of squares, so none of level 1's remain.
		Assert.Equal(25, GameObject.FindGameObjectsWithTag("Square").Length);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void LeavingTheLevelSavesProgressForTheNextStart() {
		using var play = new Play();
		play.Run(Level1 + Spiral);
		// A change that only the save on leaving writes; then LS is clicked as the example clicks.
		SaveData.PlayersProgress.UpdateHeartsEarned(1);
		GameObject ls = GameObject.Find("LS");
		// Pressing and releasing LS, then running six frames, leaves the scene change and its save
		// to the game's code.
		Engine.Pointer(ls, Vector2.zero, true);
		Engine.Pointer(ls, Vector2.zero, false);
		for (int i = 0; i < 6; i++) Engine.Frame(Host.Step);
		Assert.Equal("levelSelect3D", SceneManager.GetActiveScene().name);
		string shown = play.Run("wait 0.2\nshow\nclick 6x6\nwait 0.1\nshow\n");
		// Two hearts are the win's heart plus the one added before leaving; and after that 5x5
		// win, 6x6 opens to its level select.
		Assert.Contains("scene title\nHearts: 2\n", shown);
		Assert.Contains("scene levelSelect3D\nHeader: 6 x 6", shown);
		Assert.Equal(0, Engine.Exceptions);
	}
}
