/*
 * Checks LevelManager's counts of saved wins: levels completed, rows open in level select, and the
 * next level to play. Each test first plays 5x5 level 1 through commands, then Won adds wins
 * straight to SaveData.PlayersProgress and recounts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelManagerTests {
	// Records wins of 5x5 levels as the game does and recounts.
	static void Won(params int[] levels) {
		foreach (int n in levels) SaveData.PlayersProgress.NewCompletedLevel(new CompletedLevel(n, "5X5"));
		LevelManager.UpdateCompletedLevels();
	}

	[Fact]
	public void CompletionAndOpenRowsFollowTheWins() {
		using var play = new Play(30);
		play.Run(PlayTests.Level1 + PlayTests.Spiral);
		Assert.Equal(1, LevelManager.TotalLevelsCompleted);
		Assert.True(LevelManager.LevelCompleted(1));
		Assert.False(LevelManager.LevelCompleted(2));
		Assert.Equal(2, LevelManager.TotalRowsAvailable);
		Won(11);
		Assert.Equal(2, LevelManager.TotalLevelsCompleted);
		Assert.Equal(3, LevelManager.TotalRowsAvailable);
		SaveData.PlayersProgress.CompletedLevels.Clear();
		// After the list is cleared, wins of 12 and 25 alone leave one row open, where wins of 1
		// and 11 gave three.
		Won(12, 25);
		Assert.Equal(1, LevelManager.TotalRowsAvailable);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void AWinCountsForItsOwnSizeOnly() {
		using var play = new Play();
		play.Run(PlayTests.Level1 + PlayTests.Spiral + "click LS\nwait 0.1\nclick Menu\nwait 0.1\nclick 6x6\nwait 0.2\n");
		Assert.Equal("levelSelect3D", SceneManager.GetActiveScene().name);
		Assert.Equal(0, LevelManager.TotalLevelsCompleted);
		Assert.Equal("light", GameObject.Find("1").GetComponent<Renderer>().material.name);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void NextUncompletedLevelPicksTheNextOpenLevelNotWon() {
		using var play = new Play(30);
		play.Run(PlayTests.Level1);
		string Next(int from) {
			LevelManager lm = GameObject.Find("Game").GetComponent<LevelManager>();
			lm.updateIndex(from);
			lm.NextUncompletedLevel();
			Engine.Frame(Host.Step);
			return SceneManager.GetActiveScene().name + " " + LevelManager.CurrentIndex;
		}
		Assert.Equal("level 1", Next(7));
		Won(1, 2, 3, 5);
		// With 1, 2, 3 and 5 won, the search from 1 stops at 4, and from 4 it skips the won 5 and
		// stops at 6.
		Assert.Equal("level 4", Next(1));
		Assert.Equal("level 6", Next(4));
		// Rows 1 and 2 are open: past level 20 the search goes back to level 1.
		Assert.Equal("level 4", Next(20));
		// Range(6, 24) gives levels 6 to 29, so with 4 added every level from 1 to 29 is won and
		// only 30 is left.
		Won(Enumerable.Range(6, 24).Append(4).ToArray());
		Assert.Equal("level 30", Next(4));
		Won(30);
		// With all 30 won the game goes to level select; the index is still appended to the name,
		// so only its start is checked.
		Assert.StartsWith("levelSelect3D", Next(30));
		Assert.Equal(0, Engine.Exceptions);
	}
}
