// The example's level editor scene: the board scene's parts with the editor's scripts, its square
// and wall prefabs, dropdowns and buttons, wired as the scripts expect.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Editor() {
		// The editor looks straight at the board, so a click over a point finds what stands there.
		Camera cam = MainCamera(new Vector3(2f, -10.6f, -10f), Quaternion.identity);
		cam.orthographic = true;
		cam.orthographicSize = 12f;
		// Game already adds GameScript, SwipeScript, LevelCreation and LevelManager; these four
		// editor types go on the same "Game" object, so each GetComponent below finds its own
		// instance there.
		GameObject game = Game(cam, typeof(LevelGenerator), typeof(Solvability), typeof(AutoLevelGenerator), typeof(LevelEditorSaveSystem));
		LevelCreation creation = game.GetComponent<LevelCreation>();
		LevelManager manager = game.GetComponent<LevelManager>();
		LevelEditorSaveSystem saving = game.GetComponent<LevelEditorSaveSystem>();
		// The level scene's prefabs carry a MeshRenderer instead; Host.Board reads a
		// SpriteRenderer coloured red or green as the editor's marks X and S.
		creation.square = Tile(typeof(SpriteRenderer), typeof(boardObject), typeof(SquareScript));
		creation.wall = Wall(typeof(SpriteRenderer), typeof(boardObject), typeof(WallScript));

		Transform canvas = UI("EditorCanvas", null, typeof(Canvas)).transform;
		// Options keep the order given, so index 0 is "5". Each change first updates the manager,
		// then the save system.
		Dropdown size = Drop("SizeDrop", canvas, "5", "6", "7");
		size.onValueChanged.AddListener(i => { manager.updateSizeDropdown(size); saving.UpdateDimensions(size); });
		// No option strings are passed, so this dropdown starts with no options.
		Dropdown index = Drop("IndexDrop", canvas);
		index.onValueChanged.AddListener(i => manager.updateIndexDropdown(index));
		saving.textfieldLevelIndexPrompt = Label("IndexPrompt", canvas, "level number");
		saving.textfieldLevelIndex = Label("Index", canvas, "");
		// The Text label itself is passed, so SelectLevel sees whatever the "type" command last
		// wrote into "Index".
		Click("Select", canvas, () => saving.SelectLevel(saving.textfieldLevelIndex));
		// Only Load and SaveChanges are handed to the save system as fields; the other buttons are
		// only wired to their handlers.
		saving.buttonLoadChosenLevel = Click("Load", canvas, creation.createLevel);
		saving.buttonSaveLevel = Click("SaveChanges", canvas, saving.buttonSaveLevelChanges);
		Click("Save", canvas, creation.saveLevel);
		Click("Randomize", canvas, game.GetComponent<LevelGenerator>().RandomizeLevel);
		Click("Solve", canvas, game.GetComponent<Solvability>().Solve);
		Click("AutoGenerate", canvas, game.GetComponent<AutoLevelGenerator>().AutoGenerate);
	}

	static Dropdown Drop(string name, Transform parent, params string[] options) {
		Dropdown drop = UI(name, parent, typeof(Image), typeof(Dropdown)).GetComponent<Dropdown>();
		foreach (string o in options) drop.options.Add(new Dropdown.OptionData(o));
		return drop;
	}

	/// <summary>
	/// The button's name is also its label's text, and Host's "click &lt;name&gt;" finds the button
	/// by that name. The lambda adapts the Action to the delegate type that onClick.AddListener
	/// takes.
	/// </summary>
	static Button Click(string name, Transform parent, Action onClick) {
		GameObject g = UI(name, parent, typeof(Image), typeof(Button));
		Label("Label", g.transform, name);
		g.GetComponent<Button>().onClick.AddListener(() => onClick());
		return g.GetComponent<Button>();
	}
}
