/*
 * Runs the game briefly from preload and expects the title scene, a newly created save directory
 * holding one file, and no exceptions.
 */
using System.IO;
using Xunit;

public class StartTests {
	[Fact]
	public void PreloadGoesOnToTheTitleAndCreatesTheSaveFile() {
		using var play = new Play();
		Assert.False(Directory.Exists(play.Save));
		string shown = play.Run("wait 0.2\nshow\n");
		Assert.True(shown.StartsWith("scene title"), shown);
		Assert.Single(Directory.GetFiles(play.Save));
		Assert.Equal(0, UnityEngine.Engine.Exceptions);
	}
}
