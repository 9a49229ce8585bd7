// The example: it does the engine's part for the game's scripts. It builds the scenes (Scenes.cs),
// starts at scene 0 as the built game does, runs frames at a fixed step and reads commands from
// standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from text: Run sets the writers and scenes up, then each input line becomes
/// one Command, and each command runs the frames it needs.
/// </summary>
public static class Host {
	/// <summary>
	/// One frame at 60 frames a second; "wait 0.5" runs round(0.5 / Step) = 30 frames.
	/// </summary>
	public const float Step = 1f / 60f;
	static TextWriter output;

	public static void Main() {
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader input, TextWriter o) {
		output = o;
		// Engine.Out is set before Register and Begin run.
		Engine.Out = o;
		Scenes.Register();
		Engine.Begin();
		string line;
		while ((line = input.ReadLine()) != null) {
			// Everything from '#' on is ignored; "wait 1 # settle" becomes ["wait", "1"]. Blank
			// and comment-only lines are skipped, and "quit" stops reading before the input ends.
			int hash = line.IndexOf('#');
			// A null separator array splits on any run of whitespace.
			string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			Command(w);
		}
		o.Flush();
	}

	static void Command(string[] w) {
		// The screen centre, where swipes and drags start and where a click lands when there is no
		// main camera.
		Vector2 middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
		switch (w[0]) {
		case "wait":
			for (int i = (int)Math.Round(F(w[1]) / Step); i > 0; i--) Engine.Frame(Step);
			break;
		case "click":
			GameObject target = Find(w[1]);
			if (target == null) return;
			// The press lands at the target's screen position through the main camera. Press and
			// release each get their own frame.
			Vector2 at = Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(target.transform.position) : middle;
			Engine.Pointer(target, at, true);
			Engine.Frame(Step);
			Engine.Pointer(target, at, false);
			Engine.Frame(Step);
			break;
		case "select":
			Dropdown drop = Find(w[1])?.GetComponent<Dropdown>();
			int index = drop == null ? -1 : drop.options.FindIndex(d => d.text == w[2]);
			if (index < 0) { output.WriteLine("no option " + w[2]); return; }
			// When the option is already chosen, its listeners are invoked directly, so selecting
			// it again still runs the handlers.
			if (drop.value == index) drop.onValueChanged.Invoke(index);
			else drop.value = index;
			Engine.Frame(Step);
			break;
		case "type":
			Text field = Find(w[1])?.GetComponent<Text>();
			if (field == null) return;
			// The words after the name are joined with single spaces, so runs of spaces in the
			// input collapse to one. With no further words the text becomes empty.
			field.text = string.Join(" ", w.Skip(2));
			Engine.Frame(Step);
			break;
		case "tap":
			// The world point (x, y, 0) is turned into a screen point; Began and Ended each take
			// one frame.
			Vector2 p = Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), F(w[2]), 0));
			Touch(p, TouchPhase.Began);
			Touch(p, TouchPhase.Ended);
			break;
		case "swipe":
			// Any direction word other than right, left or up counts as down; each swipe moves 100
			// pixels.
			Vector2 d = w[1] == "right" ? new Vector2(100, 0) : w[1] == "left" ? new Vector2(-100, 0) : w[1] == "up" ? new Vector2(0, 100) : new Vector2(0, -100);
			Touch(middle, TouchPhase.Began);
			Touch(middle + d, TouchPhase.Moved);
			Touch(middle + d, TouchPhase.Ended);
			break;
		case "drag":
			Touch(middle, TouchPhase.Began);
			// With "drag 300" each of the 30 moves adds 10 pixels upward, giving 32 frames with
			// Began and Ended. A negative distance drags down.
			for (int i = 1; i <= 30; i++) Touch(middle + new Vector2(0, F(w[1]) * i / 30f), TouchPhase.Moved);
			Touch(middle + new Vector2(0, F(w[1])), TouchPhase.Ended);
			break;
		case "lclick":
		case "rclick":
			// Button 0 for lclick, 1 for rclick, at the screen point under world (x, y, 0); one
			// frame follows.
			Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), F(w[2]), 0)), w[0] == "lclick" ? 0 : 1);
			Engine.Frame(Step);
			break;
		case "scene":
			Engine.LoadScene(w[1]);
			Engine.Frame(Step);
			break;
		case "show":
			Show();
			break;
		default:
			output.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// A missing name is reported and null returned. Click and type then stop, and select also
	/// reports the option as missing.
	/// </summary>
	static GameObject Find(string name) {
		GameObject g = GameObject.Find(name);
		if (g == null) output.WriteLine("no active object " + name);
		return g;
	}

	static void Touch(Vector2 position, TouchPhase phase) {
		// The given touch is the only one set, then one frame runs.
		Input.SetTouches(new Touch { position = position, phase = phase });
		Engine.Frame(Step);
	}

	static void Show() {
		output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// Prints the scene name, then every enabled Text with non-empty text, then the board if
		// "Game" has a LevelCreation with tiles.
		foreach (Text t in Engine.Objects().Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && t.text != ""))
			output.WriteLine(t.name + ": " + t.text);
		GameObject game = GameObject.Find("Game");
		LevelCreation board = game == null ? null : game.GetComponent<LevelCreation>();
		if (board == null || board.squareList.Count == 0) return;
		foreach (string row in Board(board)) output.WriteLine("|" + row + "|");
	}

	// The board as the screen shows it: R the rook, o a tile, * a tile in a rainbow colour, X and S
	// a tile marked red or green in the editor, | and - a standing wall; a blank where nothing stands.
	public static string[] Board(LevelCreation board) {
		// Tiles sit on even rows and columns and wall slots between them on odd ones; dimension 5
		// gives 9 characters a row.
		int n = LevelManager.CurrentDimension * 2 - 1;
		char[][] rows = Enumerable.Range(0, n).Select(i => new string(' ', n).ToCharArray()).ToArray();
		GameObject rook = GameObject.Find("Rook");
		// Only objects with z below 0.5 are drawn.
		foreach (GameObject tile in board.squareList.Where(g => g != null && g.transform.position.z < 0.5f)) {
			Vector3 p = tile.transform.position;
			// A tile at (3, -2) gives r 2 and c 3, so it is drawn at rows[4][6].
			int r = Near(-p.y, 0), c = Near(p.x, 0);
			if (r < 0 || r >= n || c < 0 || c >= n) continue;
			SpriteRenderer sprite = tile.GetComponent<SpriteRenderer>();
			Material m = tile.GetComponent<Renderer>().material;
			// Editor tiles are read by sprite colour. Level tiles are read by material: only the
			// very whiteTile and blackTile instances count as plain.
			char ch = sprite != null ? (sprite.color == Color.red ? 'X' : sprite.color == Color.green ? 'S' : 'o')
				: m == board.whiteTile || m == board.blackTile ? 'o' : '*';
			// The rook replaces the tile's mark only when its z is within 1 of 0 and it stands
			// within 0.3 of the tile's x and y.
			if (rook != null && Math.Abs(rook.transform.position.z) < 1f && (rook.transform.position - new Vector3(p.x, p.y, rook.transform.position.z)).magnitude < 0.3f) ch = 'R';
			rows[2 * r][2 * c] = ch;
		}
		foreach (GameObject wall in board.wallList.Where(g => g != null && g.transform.position.z < 0.5f)) {
			Vector3 p = wall.transform.position;
			// A wall turned 90 degrees about z lies across, between two rows.
			bool across = Math.Abs(wall.transform.eulerAngles.z - 90f) < 1f;
			SpriteRenderer sprite = wall.GetComponent<SpriteRenderer>();
			// A wall stands when its model (child 0) is rendered, or in the editor when its sprite
			// is red.
			bool standing = wall.transform.GetChild(0).GetComponent<Renderer>().enabled || sprite != null && sprite.color == Color.red;
			// A wall across at (2, -1.5) gives r = 2 * Near(1.5, 0.5) + 1 = 3 and c = 4, so '-'
			// goes to rows[3][4]. An upright wall at (2.5, -1) gives r 2 and c 5, so '|' goes to
			// rows[2][5].
			int r = across ? 2 * Near(-p.y, 0.5f) + 1 : 2 * Near(-p.y, 0);
			int c = across ? 2 * Near(p.x, 0) : 2 * Near(p.x, 0.5f) + 1;
			if (standing && r >= 0 && r < n && c >= 0 && c < n) rows[r][c] = across ? '-' : '|';
		}
		return rows.Select(r => new string(r)).ToArray();
	}

	// The nearest whole number to v - offset.
	static int Near(float v, float offset) { return (int)Math.Floor(v - offset + 0.5f); }
}
