// Drives the game as a player would: the example's typed commands, its scenes and the stand-in's frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	readonly string home = Directory.GetCurrentDirectory();
	/// <summary>
	/// A fresh, randomly named folder for each test.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	// each test in its own working directory (save.dat) and with the statics a fresh start has
	protected Play() {
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		// Zeroes every public int of statusScript, so no level starts cleared.
		foreach (var f in typeof(statusScript).GetFields()) {
			if (f.FieldType == typeof(int)) f.SetValue(null, 0);
		}
		statusScript.bgm = true;
		statusScript.se = 1;
		mainScript.lv = 0;
		// A fixed seed gives the same boards on every run.
		UnityEngine.Random.seed = 7;
	}

	// the scene's last frame runs here, not in the next test
	public void Dispose() {
		UnityEngine.Application.LoadLevel("menu");
		UnityEngine.Application.Step();
		Directory.SetCurrentDirectory(home);
		Directory.Delete(dir, true);
	}

	protected static string Run(params string[] commands) {
		return string.Concat(commands.Select(Game.Run));
	}

	protected static void Start(int level) {
		// Marks levels 1 to 5 as cleared so that the higher tiles are open.
		if (level > 1) statusScript.st1n = statusScript.st2n = statusScript.st3n = statusScript.st4n = statusScript.st5n = 1;
		Game.Start();
		Run("wait 0.1", "click lv" + level, "click playGui", "wait 1");
	}

	// the line of the shown object, or null
	protected static string Line(string shown, string name) {
		// Matches either "name:" or "name x" (a count such as "seCnt(Clone) x5"), so "c" does not
		// match the "cam: ..." line.
		return shown.Split('\n').FirstOrDefault(l => l.StartsWith(name + ":") || l.StartsWith(name + " x"));
	}

	protected static Dictionary<(int x, int y), char> Board(string shown) {
		var board = new Dictionary<(int, int), char>();
		// A row is its y, a space and seven cells; the cell for x sits at index x + 6.
		foreach (Match m in Regex.Matches(shown, @"^ *(-?\d+) ([A-Z.]{7})$", RegexOptions.Multiline)) {
			for (int x = -6; x <= 0; x++) board[(x, int.Parse(m.Groups[1].Value))] = m.Groups[2].Value[x + 6];
		}
		return board;
	}

	// the connected blocks of one colour, largest first
	protected static List<List<(int x, int y)>> Groups(Dictionary<(int x, int y), char> board) {
		var seen = new HashSet<(int, int)>();
		var groups = new List<List<(int x, int y)>>();
		foreach (var start in board.Keys) {
			if (!"RBYGP".Contains(board[start]) || !seen.Add(start)) continue;
			var group = new List<(int x, int y)> { start };
			// group grows while it is being walked, which gives a flood fill. A cell off the board
			// reads '\0' and matches no colour.
			for (int i = 0; i < group.Count; i++) {
				foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }) {
					var next = (group[i].x + dx, group[i].y + dy);
					if (board.GetValueOrDefault(next) == board[start] && seen.Add(next)) group.Add(next);
				}
			}
			groups.Add(group);
		}
		return groups.OrderByDescending(g => g.Count).ToList();
	}

	// clicks the largest group on the board and lets it clear; returns its size
	protected static int ClearLargest() {
		var group = Groups(Board(Run("show")))[0];
		Run($"click {group[0].x} {group[0].y}", "wait 1");
		return group.Count;
	}
}
