// The example's title scene: the size buttons and the title's other parts, wired as the scripts
// expect; art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Builds the title scene. Each size button's script and label are handed to
	/// TitleScreenButtons, and each toggle button's click runs its own script.
	/// </summary>
	static void Title() {
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity);
		// Orthographic, so that the trails' ViewportToWorldPoint (depth 0) spreads over the view.
		cam.orthographic = true;
		// With size 5 the view is 10 world units tall.
		cam.orthographicSize = 5f;
		cam.gameObject.AddComponent<CameraAspectRatio>();
		Transform canvas = UI("Canvas", null, typeof(Canvas)).transform;
		// A separate LevelManager object that gets only the hearts count.
		Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>().heartsDisplay = Label("Hearts", canvas, "0");
		TitleScreenButtons sizes = UI("SizeButtons", canvas, typeof(TitleScreenButtons)).GetComponent<TitleScreenButtons>();
		GameObject five = Bounce("5x5", canvas, "5x5"), six = Bounce("6x6", canvas, "6x6"), seven = Bounce("7x7", canvas, "7x7");
		sizes.button5x5 = five.GetComponent<bounceButton>();
		sizes.button6x6 = six.GetComponent<bounceButton>();
		sizes.button7x7 = seven.GetComponent<bounceButton>();
		// Bounce puts each label at child 0, which is where these Texts are read from.
		sizes.text5x5 = five.transform.GetChild(0).GetComponent<Text>();
		sizes.text6x6 = six.transform.GetChild(0).GetComponent<Text>();
		sizes.text7x7 = seven.transform.GetChild(0).GetComponent<Text>();
		sizes.colorTextEnabled = Color.white;
		sizes.colorTextDisabled = grey;

		// The logo sways; the rook turns and drifts, its sparkle follows it, a tile spins by.
		SinThis sway = Label("Logo", canvas, "rook puzzle").gameObject.AddComponent<SinThis>();
		// A period of 1 and an angle of 10.
		sway._Period = 1f;
		sway._Angle = 10f;
		GameObject rook = Make("TitleRook", null, typeof(MeshRenderer), typeof(rookTitle));
		rook.transform.position = new Vector3(0, 2, 0);
		rook.GetComponent<MeshRenderer>().material = Mat("white");
		// The sparkle's focus is the title rook.
		Make("RookSparkle", null, typeof(ParticleSystem), typeof(FollowThis)).GetComponent<FollowThis>().focus = rook;
		Make("TitleTile", null, typeof(MeshRenderer), typeof(Spin)).transform.position = new Vector3(3, 2, 0);

		// Credits: child 0 of the panel slides in from y 600.
		GameObject creditsPanel = UI("CreditsPanel", canvas);
		Transform creditsSlide = UI("CreditsSlide", creditsPanel.transform, typeof(Image)).transform;
		creditsSlide.localPosition = new Vector3(0, 600, 0);
		Label("CreditsText", creditsSlide, "a tile-and-rook puzzle");
		// Hidden until the credits toggle shows it.
		creditsPanel.SetActive(false);
		CreditsButton credits = TitleToggle("Credits", canvas, "credits").AddComponent<CreditsButton>();
		credits.panel = creditsPanel;
		credits.selected = grey;
		// The click calls toggle on the script that was just added, which holds the panel and the
		// selected colour.
		credits.GetComponent<Button>().onClick.AddListener(() => credits.toggle());

		// How to: the left panel shows the rewards, the right one the slides.
		GameObject panels = UI("HowToPanels", canvas);
		Transform left = UI("HowToLeft", panels.transform, typeof(Image)).transform;
		// The panels are placed apart: left at x -750, right at x 625.
		left.localPosition = new Vector3(-750, 0, 0);
		Transform right = UI("HowToRight", panels.transform, typeof(Image)).transform;
		right.localPosition = new Vector3(625, 0, 0);
		Rewards(left);
		HowToPlay(right);
		// Hidden until the how-to toggle runs.
		panels.SetActive(false);
		HowToButton howTo = TitleToggle("HowTo", canvas, "how to").AddComponent<HowToButton>();
		howTo.panels = panels;
		howTo.selected = grey;
		howTo.GetComponent<Button>().onClick.AddListener(() => howTo.toggle());

		TitleScreen survey = TitleButton("Survey", canvas, "survey").gameObject.AddComponent<TitleScreen>();
		// The survey and reset buttons each call one method on their own script.
		survey.GetComponent<Button>().onClick.AddListener(() => survey.TakeTheSurvey());
		ResetDemoProgress reset = TitleButton("ResetDemo", canvas, "reset demo").gameObject.AddComponent<ResetDemoProgress>();
		reset.GetComponent<Button>().onClick.AddListener(() => reset.Reset());

		Image fader = UI("Fader", canvas, typeof(Image), typeof(faderScript)).GetComponent<Image>();
		fader.color = Color.black;
		// The black fader takes no UI raycasts, so it does not catch the pointer meant for the
		// buttons.
		fader.raycastTarget = false;

		// Music: three placeholder clips of 3, 4 and 5 seconds, kept across scene loads.
		GameObject music = Make("Music", null, typeof(MusicController), typeof(DontDestroyOnLoad));
		MusicController player = music.GetComponent<MusicController>();
		// Writes slots 0 to 2 of musicArray, which must already exist with at least three entries.
		for (int i = 0; i < 3; i++) {
			AudioSource song = Audio("Song" + (i + 1));
			song.transform.SetParent(music.transform, false);
			// For i = 0 this is 132300 samples at 44100 Hz, two channels, not streamed.
			song.clip = AudioClip.Create("song" + (i + 1), (i + 3) * 44100, 2, 44100, false);
			player.musicArray[i] = song;
		}

		// Trails drifting behind the title.
		GameObject trail = Make("Trail", null, typeof(TrailsScript), typeof(Rigidbody2D), typeof(TrailRenderer));
		trail.GetComponent<TrailsScript>().speed = 1f;
		BackgroundTrails trails = Make("Background", null, typeof(BackgroundTrails)).GetComponent<BackgroundTrails>();
		// The trails' background is the Background object itself.
		trails.background = trails.gameObject;
		trails.main = cam;
		trails.trailPrefab = Engine.Prefab(trail);
		// The trail object becomes the prefab, with speed 1 set before Engine.Prefab.
		trails.rate = 5f;
	}

	// A button whose script toggles it: child 0 its fill Image, child 1 its label.
	static GameObject TitleToggle(string name, Transform parent, string label) {
		// The root has no Image; its fill is child 0 and its label child 1.
		GameObject g = UI(name, parent, typeof(Button));
		UI(name + "Fill", g.transform, typeof(Image)).GetComponent<Image>().color = dark;
		Label(name + "Label", g.transform, label);
		return g;
	}

	/// <summary>
	/// Unlike TitleToggle, the root carries the Image and the label is child 0.
	/// </summary>
	static Button TitleButton(string name, Transform parent, string label) {
		GameObject g = UI(name, parent, typeof(Image), typeof(Button));
		Label(name + "Label", g.transform, label);
		return g.GetComponent<Button>();
	}

	// Six tiles and the rook take the colours in turn, the heart count growing by 5 each time.
	static void Rewards(Transform parent) {
		RewardsPanel rewards = UI("Rewards", parent, typeof(RewardsPanel)).GetComponent<RewardsPanel>();
		rewards.goRookAndTiles = UI("RookAndTiles", rewards.transform);
		rewards.goQuestionmarks = UI("QuestionMarks", rewards.transform);
		// Seven slots: six tiles, then the rook at index 6.
		rewards.imagesRewards = new Image[7];
		rewards.questionMarks = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			rewards.imagesRewards[i] = UI(i < 6 ? "RewardTile" + (i + 1) : "RewardRook", rewards.goRookAndTiles.transform, typeof(Image)).GetComponent<Image>();
			rewards.questionMarks[i] = UI("QuestionMark" + (i + 1), rewards.goQuestionmarks.transform, typeof(Image));
			// Every question mark starts hidden.
			rewards.questionMarks[i].SetActive(false);
		}
		rewards.spriteRook = new Sprite { name = "rook" };
		rewards.spriteRookGradient = new Sprite { name = "rook gradient" };
		// Only the rook slot, index 6, gets a sprite here.
		rewards.imagesRewards[6].sprite = rewards.spriteRook;
		rewards.colorInitial = Color.white;
		// Seven colours, as many as imagesRewards has slots.
		rewards.colorsRewarded = new[] { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0),
			new Color(0, 0, 1), new Color(0.3f, 0, 0.5f), grey };
		rewards.textHeart = Label("RewardHearts", UI("RewardHeart", rewards.transform, typeof(Image)).transform, "0");
		rewards.intervalReward = 0.5f;
	}

	// Five slides, their four animators and the Previous and Next buttons.
	static void HowToPlay(Transform parent) {
		GameObject g = UI("HowToPlay", parent, typeof(Animator));
		HowToPlayPanel how = g.AddComponent<HowToPlayPanel>();
		// Five lines each, one for each of the five slide texts made below.
		how.instructionsMobile = new[] {
			"Tap a tile to drop the rook on it.",
			"Swipe to slide the rook until a wall, the edge or a used tile stops it.",
			"Walls stand between tiles and stop the rook.",
			"Fill every tile to clear the board.",
			"Each first win earns a heart; hearts rank up your rook."
		};
		how.instructionsPC = new[] {
			"Click a tile to drop the rook on it.",
			"Drag to slide the rook until a wall, the edge or a used tile stops it.",
			"Walls stand between tiles and stop the rook.",
			"Fill every tile to clear the board.",
			"Each first win earns a heart; hearts rank up your rook."
		};
		// Animators for slides 1 to 4 only; slide 5 has text alone.
		string[] shows = { "RookPlacement", "Movement", "Walls", "ClearBoard" };
		var animators = new Animator[4];
		how.textHowToPlay = new Text[5];
		for (int i = 0; i < 5; i++) {
			Transform slide = UI("Slide" + (i + 1), g.transform).transform;
			how.textHowToPlay[i] = Label("SlideText" + (i + 1), slide, "");
			if (i < 4) animators[i] = UI(shows[i], slide, typeof(Image), typeof(Animator)).GetComponent<Animator>();
		}
		how.animRookPlacement = animators[0];
		how.animMovement = animators[1];
		how.animWalls = animators[2];
		how.animClearBoard = animators[3];
		how.intervalRookPlacement = 1f;
		how.buttonPrevious = TitleButton("Previous", g.transform, "previous");
		how.buttonNext = TitleButton("Next", g.transform, "next");
		// Previous steps by -1, Next by +1.
		how.buttonPrevious.onClick.AddListener(() => how.UpdateInstruction(-1));
		how.buttonNext.onClick.AddListener(() => how.UpdateInstruction(1));
	}
}
