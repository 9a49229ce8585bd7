using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example in this process, as a player would through its commands, with the game's state
// new, its own level files and its own save folder.
public sealed class Play : IDisposable {
	public readonly string Data, Save;

	// Level files of the given sizes, each with blank boards 0 to count (a blank board is won by a
	// spiral from a corner).
	public Play(int count = 10) {
		string root = Path.Combine(Path.GetTempPath(), "rook-tests", Guid.NewGuid().ToString("N"));
		Data = Path.Combine(root, "data");
		Save = Path.Combine(root, "save");
		Directory.CreateDirectory(Path.Combine(Data, "Resources"));
		foreach (int n in new[] { 5, 6, 7 }) {
			var set = new LevelSaveManager();
			for (int id = 0; id <= count; id++) set.Levels.Add(Blank(n, id));
			set.Save(LevelFile(n));
		}
	}

	public string LevelFile(int n) { return Path.Combine(Data, "Resources", "Levels-" + n + "x" + n + ".xml"); }

	public static Level Blank(int n, int id) {
		var l = new Level { Id = id, Dimension = n + "X" + n };
		for (int i = 0; i < 2 * n - 1; i++)
			l.Rows.Add(new Row { Value = i % 2 == 0 ? string.Join(".", Enumerable.Repeat("E", n)) : string.Join(" ", Enumerable.Repeat(".", n)) });
		return l;
	}

	// Starts the game afresh from scene 0 and plays the commands; what it printed comes back.
	public string Run(string commands) {
		Reset();
		Engine.DataPath = Data;
		Engine.PersistentDataPath = Save;
		var output = new StringWriter();
		Host.Run(new StringReader(commands), output);
		return output.ToString();
	}

	// Every static field of the game's scripts as a new start has it, read before any test runs.
	static readonly (FieldInfo field, object value)[] start = typeof(LevelManager).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// Puts the engine and the game's static state back to a new start.
	public static void Reset() {
		Engine.Reset();
		foreach (var (field, value) in start) field.SetValue(null, value);
	}

	public void Dispose() {
		Engine.Reset();
		try { Directory.Delete(Path.GetDirectoryName(Data), true); } catch (IOException) { }
	}
}
