/*
 * Each test starts a Play, drives it with scripted waits and clicks through Run, and checks the
 * text of its shows or components found by name afterwards. Shows cuts the printed text per show
 * and Live reads whatever object is in the scene now.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The title scene's parts beside the size buttons, tried through the example's commands.
public class TitleTests {
	// The output of each show, in order.
	static string[] Shows(string shown) {
		// Each show starts with "scene ", so index 0 is the first show; RemoveEmptyEntries drops
		// the empty piece before it.
		return shown.Split("scene ", StringSplitOptions.RemoveEmptyEntries);
	}

	static T Live<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void CreditsOpenAndCloseAndThePanelHidesWhenTheSlideEnds() {
		using var play = new Play();
		// The second show comes 0.1 s after closing, mid-slide, so the text remains with the label
		// reset; the third finds the panel gone.
		string[] shows = Shows(play.Run("wait 0.5\nclick Credits\nwait 0.5\nshow\nclick Credits\nwait 0.1\nshow\nwait 0.5\nshow\n"));
		Assert.Contains("CreditsLabel: back", shows[0]);
		Assert.Contains("CreditsText: ", shows[0]);
		Assert.Contains("CreditsLabel: credits", shows[1]);
		Assert.Contains("CreditsText: ", shows[1]);
		Assert.DoesNotContain("CreditsText: ", shows[2]);
		Assert.Null(GameObject.Find("CreditsPanel"));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void HowToOpensAndClosesAndPulsesUntilFirstUsed() {
		using var play = new Play();
		// Before How To is first used the label is expected off white, mid-pulse.
		play.Run("wait 1.07\n");
		Assert.NotEqual(Color.white, Live<Text>("HowToLabel").color);

		string[] shows = Shows(play.Run("wait 0.3\nclick HowTo\nwait 0.3\nshow\nclick HowTo\nwait 0.1\nshow\nwait 0.3\nshow\n"));
		Assert.Contains("HowToLabel: back", shows[0]);
		Assert.Contains("SlideText1: ", shows[0]);
		Assert.Contains("HowToLabel: how to", shows[1]);
		Assert.Contains("SlideText1: ", shows[1]);
		Assert.DoesNotContain("SlideText1: ", shows[2]);
		Assert.Equal(Color.white, Live<Text>("HowToLabel").color);

		// A player back from the level select sees no pulse.
		play.Run("wait 0.5\nclick 5x5\nwait 1\nclick Menu\nwait 0.5\n");
		Assert.Equal(Color.white, Live<Text>("HowToLabel").color);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void SlidesShowTheMobileLinesAndStepBetweenFirstAndLast() {
		using var play = new Play();
		// All five slide texts appear in one show 2.2 s after opening; five Next clicks then reach
		// the last slide.
		string shown = play.Run("wait 0.5\nclick HowTo\nwait 2.2\nshow\n" + string.Concat(Enumerable.Repeat("click Next\n", 5)));
		HowToPlayPanel how = Live<HowToPlayPanel>("HowToPlay");
		for (int i = 0; i < 5; i++) Assert.Contains("SlideText" + (i + 1) + ": " + how.instructionsMobile[i] + "\n", shown);
		Assert.True(Live<Button>("Previous").interactable);
		Assert.False(Live<Button>("Next").interactable);
		// Two flips on the first slide: placed, then lifted with the next tile colour.
		Assert.False(how.animRookPlacement.GetBool(Animator.StringToHash("Placed")));
		Assert.Equal(1f, how.animRookPlacement.GetFloat(Animator.StringToHash("Placement Color")));

		// This run ends on the first slide: Previous disabled and, after 1.1 s, the rook placed.
		play.Run("wait 0.5\nclick HowTo\nwait 0.5\nclick Next\nclick HowTo\nwait 0.5\nclick HowTo\nclick Previous\nwait 1.1\n");
		how = Live<HowToPlayPanel>("HowToPlay");
		Assert.False(Live<Button>("Previous").interactable);
		Assert.True(Live<Button>("Next").interactable);
		Assert.True(how.animRookPlacement.GetBool(Animator.StringToHash("Placed")));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void RewardsColourOneImageAnIntervalAndStartAgainAfterTheLastColour() {
		using var play = new Play();
		play.Run("wait 0.5\nclick HowTo\nwait 0.6\n");
		RewardsPanel rewards = Live<RewardsPanel>("Rewards");
		// 0.6 s after opening, hearts read 5 and images 1 and 2 hold the first and third colours.
		Assert.Equal("5", rewards.textHeart.text);
		Assert.Equal(rewards.colorsRewarded[0], rewards.imagesRewards[1].color);
		Assert.Equal(rewards.colorsRewarded[2], rewards.imagesRewards[2].color);

		// Six images a colour for the first six colours, all seven for the last: 43 intervals.
		string shown = play.Run("wait 0.5\nclick HowTo\n" + string.Concat(Enumerable.Repeat("wait 0.25\nshow\n", 96)));
		// 14 is the length of the "RewardHearts: " prefix; dropping consecutive repeats leaves one
		// entry per heart change.
		int[] hearts = shown.Split('\n').Where(l => l.StartsWith("RewardHearts: ")).Select(l => int.Parse(l.Substring(14))).ToArray();
		int[] steps = hearts.Where((h, i) => i == 0 || h != hearts[i - 1]).ToArray();
		// Expected: 0, 5 … 215, which is 44 values over the 43 intervals, then 0 and 5 as the
		// cycle restarts; 96 samples span 24 s and only the first 46 steps are compared.
		int[] expected = Enumerable.Range(0, 44).Select(i => 5 * i).Concat(new[] { 0, 5 }).ToArray();
		Assert.Equal(expected, steps.Take(expected.Length));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void SurveyPrintsItsAddress() {
		using var play = new Play();
		Assert.Contains("OpenURL: https://www.surveymonkey.com/r/SURVEY_ID", play.Run("wait 0.5\nclick Survey\n"));
	}

	[Fact]
	public void ResetDemoLocksTheLargerSizesOnTheNextTitle() {
		using var play = new Play();
		// The scripted play leaves one heart on the title; after ResetDemo and a 5x5 round trip
		// the title shows 0, no completions remain, and 6x6 and 7x7 are disabled.
		string shown = play.Run(PlayTests.Level1 + PlayTests.Spiral
			+ "wait 1.5\nclick LS\nwait 1\nclick Menu\nwait 1\nshow\nclick ResetDemo\nclick 5x5\nwait 1\nclick Menu\nwait 1\nshow\n");
		string[] shows = Shows(shown);
		Assert.Contains("Hearts: 1", shows[0]);
		Assert.Contains("Hearts: 0", shows[1]);
		Assert.Equal(0, SaveData.Count);
		Assert.False(Live<bounceButton>("6x6").enabled);
		Assert.False(Live<bounceButton>("7x7").enabled);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void MusicPlaysItsClipsInTurnAndStaysAcrossScenes() {
		using var play = new Play();
		// Clips of 3, 4 and 5 seconds from the title's start.
		foreach (var (wait, song) in new[] { ("1.5", "Song1"), ("5", "Song2"), ("9.5", "Song3"), ("13.5", "Song1") }) {
			// Each pair is a wait and the only clip expected to be playing after it; Song1 coming
			// back shows the clips wrap.
			play.Run("wait " + wait + "\n");
			Assert.Equal(new[] { song }, UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(s => s.isPlaying).Select(s => s.name));
		}
		play.Run("wait 2\nclick 5x5\nwait 1\nclick Menu\nwait 1\n");
		// After a scene round trip there is still one MusicController and Song2 is still playing.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MusicController)));
		Assert.True(Live<AudioSource>("Song2").isPlaying);
		Assert.Equal(0, Engine.Exceptions);
	}
}
