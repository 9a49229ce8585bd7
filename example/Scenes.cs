// The example's scenes, built as the engine's scene files would hold them: the objects, components,
// names, tags, children and field values that the game's scripts expect. Art, sound and animation
// are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Shared by the level buttons, the title's disabled text, the toggle fills and the last reward
	/// colour.
	/// </summary>
	static readonly Color dark = new Color(0.2f, 0.2f, 0.2f), light = new Color(0.9f, 0.9f, 0.9f), grey = new Color(0.5f, 0.5f, 0.5f);

	// Build order: 0 preload, 1 title, 2 levelSelect3D, 3 level, 4 editor.
	public static void Register() {
		// Host's "scene" command loads a scene by one of these names.
		Engine.AddScene("preload", Preload);
		Engine.AddScene("title", Title);
		Engine.AddScene("levelSelect3D", LevelSelect);
		Engine.AddScene("level", Level);
		Engine.AddScene("editor", Editor);
	}

	static GameObject Make(string name, Transform parent, params Type[] types) {
		var g = new GameObject(name, types);
		// With worldPositionStays false the object keeps its local values, so a new child sits at
		// its parent's origin.
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}
	static GameObject UI(string name, Transform parent, params Type[] types) {
		// RectTransform goes first, so the object has it before any UI component is added.
		return Make(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
	}
	static Text Label(string name, Transform parent, string text) {
		Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}
	static GameObject Bounce(string name, Transform parent, string label) {
		GameObject g = UI(name, parent, typeof(Image), typeof(bounceButton));
		// The label is child 0, which the title scene reads through GetChild(0).
		Label("Label", g.transform, label);
		return g;
	}
	static Camera MainCamera(Vector3 position, Quaternion rotation) {
		GameObject g = Make("Main Camera", null, typeof(Camera));
		// The tag lets Camera.main find this camera; Host's click, tap and mouse commands go
		// through Camera.main.
		g.tag = "MainCamera";
		g.transform.position = position;
		g.transform.rotation = rotation;
		return g.GetComponent<Camera>();
	}
	/// <summary>
	/// Each call makes a new instance, so code comparing materials by reference matches only the
	/// very object stored.
	/// </summary>
	static Material Mat(string name) { return new Material { name = name }; }
	static AudioSource Audio(string name) { return Make(name, null, typeof(AudioSource)).GetComponent<AudioSource>(); }

	static void Preload() {
		GameObject g = Make("LevelManager", null, typeof(LevelManager), typeof(preloadScript));
		LevelManager lm = g.GetComponent<LevelManager>();
		// Ten a row matches the ten rows of ten level buttons that LevelSelect places.
		lm.setLevelsPerRow = 10;
		lm.setNextRowRequirement = 0.01f;
	}

	static void LevelSelect() {
		Camera cam = MainCamera(new Vector3(4.5f, -1f, -12f), Quaternion.identity);
		cam.gameObject.AddComponent<LevelSelect3DCamera>();
		Transform canvas = UI("Canvas", null, typeof(Canvas)).transform;
		Label("Header", canvas, "").gameObject.AddComponent<LSHeader>();
		LSButtonScript menu = Bounce("Menu", canvas, "menu").AddComponent<LSButtonScript>();
		menu.five = new Sprite { name = "5x5" };
		menu.six = new Sprite { name = "6x6" };
		menu.seven = new Sprite { name = "7x7" };
		LevelSelect3DPanel panel = Make("Panel", null, typeof(LevelSelect3DPanel)).GetComponent<LevelSelect3DPanel>();
		// One instance of each material is shared by all hundred buttons.
		Material darkOpen = Mat("dark"), darkDone = Mat("dark completed"), lightOpen = Mat("light"), lightDone = Mat("light completed"), locked = Mat("locked");
		// The hundred buttons placed in the scene: ten rows of ten.
		for (int i = 1; i <= 100; i++) {
			GameObject b = UI("LevelButton", null, typeof(MeshRenderer), typeof(BoxCollider), typeof(NewLevelSelectButton), typeof(bounceButton));
			b.transform.position = new Vector3(0, 0, 5);
			// The number label takes no UI raycasts.
			Label("Label", b.transform, i.ToString()).raycastTarget = false;
			NewLevelSelectButton s = b.GetComponent<NewLevelSelectButton>();
			s.matDarkUnlocked = darkOpen;
			s.matDarkUnlockedCompleted = darkDone;
			s.matLightUnlocked = lightOpen;
			s.matLightUnlockedCompleted = lightDone;
			s.matLocked = locked;
			s.colorDark = dark;
			s.colorLight = light;
			s.colorLocked = grey;
			// Buttons are added in creation order, so list index i - 1 holds button i.
			panel._LSButtonsInScene.Add(s);
		}
	}

	// A rook: its renderer and RookColor, child 0 the LevelRook with six gears, each gear's arm
	// holding an orbit marker; child 1 its particles.
	static GameObject Rook(string name, Vector3 position) {
		GameObject rook = Make(name, null, typeof(MeshRenderer), typeof(RookColor));
		rook.transform.position = position;
		RookColor color = rook.GetComponent<RookColor>();
		color.white = Mat("white"); color.red = Mat("red"); color.orange = Mat("orange"); color.yellow = Mat("yellow");
		color.green = Mat("green"); color.blue = Mat("blue"); color.indigo = Mat("indigo");
		color.bronze = Mat("bronze"); color.silver = Mat("silver"); color.gold = Mat("gold");
		Transform body = Make("LevelRook", rook.transform, typeof(LevelRook)).transform;
		Material plain = Mat("marker");
		for (int i = 0; i < 6; i++) {
			Transform gear = Make("Gear", body, typeof(rotateThis)).transform;
			// Six gears 60 degrees apart about z: 0, 60, up to 300.
			gear.localRotation = Quaternion.Euler(0, 0, i * 60);
			Transform arm = Make("Arm", gear).transform;
			// All six markers share one material instance.
			Make("Marker", arm, typeof(MeshRenderer), typeof(orbitColor)).GetComponent<MeshRenderer>().material = plain;
		}
		// The sparkle starts inactive.
		Make("Sparkle", rook.transform, typeof(ParticleSystem)).SetActive(false);
		rook.GetComponent<MeshRenderer>().material = color.white;
		return rook;
	}

	static void Level() {
		// Same position as the editor's camera, but tilted 41 degrees about x.
		Camera cam = MainCamera(new Vector3(2f, -10.6f, -10f), Quaternion.Euler(-41f, 0, 0));
		LevelCreation creation = Game(cam, typeof(HeartTimer)).GetComponent<LevelCreation>();
		// These prefabs have no SpriteRenderer, so Host.Board reads the level's tiles by material.
		creation.square = Tile(typeof(MeshRenderer), typeof(boardObject));
		creation.wall = Wall(typeof(MeshRenderer), typeof(boardObject));
	}

	// The object "Game" with the parts of a board scene that GameScript and LevelCreation use.
	static GameObject Game(Camera cam, params Type[] more) {
		// The four board components come first, then the scene's extra types, all on one object.
		GameObject game = Make("Game", null, new[] { typeof(GameScript), typeof(SwipeScript), typeof(LevelCreation), typeof(LevelManager) }.Concat(more).ToArray());
		GameScript play = game.GetComponent<GameScript>();
		LevelCreation creation = game.GetComponent<LevelCreation>();

		play.red = Mat("red"); play.orange = Mat("orange"); play.yellow = Mat("yellow");
		play.green = Mat("green"); play.blue = Mat("blue"); play.indigo = Mat("indigo");
		// Both rooks start with z away from 0, so Host.Board draws no R until the rook is moved
		// near the board.
		play.rook = Rook("Rook", new Vector3(-5f, 5f, -10f));
		play.displayRook = Rook("DisplayRook", new Vector3(2f, -8.48f, -20f));
		play.rookFall = Audio("RookFall");
		play.heartCelebrate = Audio("HeartCelebrate");
		play.tileSound = Audio("TileSound");

		GameObject heart = Make("Heart", null, typeof(MeshRenderer));
		Make("Sparkles", Make("HeartModel", heart.transform, typeof(MeshRenderer)).transform, typeof(ParticleSystem));
		// The heart is built as a scene object; GameScript gets what Engine.Prefab returns.
		play.heartPrefab = Engine.Prefab(heart);

		Transform canvas = UI("Canvas", null, typeof(Canvas), typeof(LevelSceneButtonScript)).transform;
		play.footer = Label("Footer", canvas, "");
		play.rankText = Label("Rank", canvas, "rank up");
		// Disabled, so Show does not print "rank up" until it is enabled.
		play.rankText.enabled = false;
		GameObject hearts = UI("HeartDisplay", canvas, typeof(Image));
		hearts.transform.localScale = new Vector3(400, 400, 400);
		hearts.transform.localPosition = new Vector3(-60, 0, 0);
		// LevelManager gets the count's Text, while GameScript gets its parent object.
		game.GetComponent<LevelManager>().heartsDisplay = Label("Hearts", hearts.transform, "0");
		play.heartDisplay = hearts;
		play.LSButton = Bounce("LS", canvas, "levels");
		play.resetButton = Bounce("Reset", canvas, "reset");
		play.nextButton = Bounce("Next", canvas, "next");
		// Only Next is moved off the canvas origin, 150 units to the right.
		play.nextButton.transform.localPosition = new Vector3(150, 0, 0);

		creation.main = cam;
		creation.whiteTile = Mat("whiteTile");
		creation.blackTile = Mat("blackTile");
		creation.white1 = Particles("White1"); creation.white2 = Particles("White2"); creation.white3 = Particles("White3");
		creation.black1 = Particles("Black1"); creation.black2 = Particles("Black2"); creation.black3 = Particles("Black3");
		return game;
	}

	static GameObject Tile(params Type[] types) {
		// The collider is 0.9 by 0.9 while tiles stand a whole unit apart, which is the spacing
		// Host.Board rounds to.
		GameObject square = Make("Square", null, new[] { typeof(BoxCollider) }.Concat(types).ToArray());
		square.tag = "Square";
		square.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.2f);
		return Engine.Prefab(square);
	}

	// A wall with its model as child 0, hidden until the wall stands.
	static GameObject Wall(params Type[] types) {
		GameObject wall = Make("Wall", null, new[] { typeof(BoxCollider) }.Concat(types).ToArray());
		wall.tag = "Wall";
		// A slab 0.1 wide and 0.9 tall, which fits the gap between two tiles.
		wall.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.9f, 0.3f);
		// Host.Board tests this renderer on child 0 to tell a standing wall.
		Make("WallModel", wall.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
		return Engine.Prefab(wall);
	}

	/// <summary>
	/// A standalone particle system object.
	/// </summary>
	static ParticleSystem Particles(string name) { return Make(name, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>(); }
}
