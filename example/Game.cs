// The host's part: starts on the menu, feeds typed commands in as mouse clicks and keys, runs the frames,
// and prints what the screen would show as text.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game {
	/// <summary>
	/// Maps the material name on a block's image child to its board character in Show; a name not
	/// listed prints '?'.
	/// </summary>
	static readonly Dictionary<string, char> letters = new Dictionary<string, char> {
		{ "red", 'R' }, { "blue", 'B' }, { "yellow", 'Y' }, { "green", 'G' }, { "pirple", 'P' },
		{ "grey", 'X' }, { "magic", 'M' }, { "rainbow", 'W' }, { "time", 'T' },
	};

	public static void Start() {
		// The builder must be set first: LoadLevel only records the name, the first Step builds
		// the menu and runs Awake at its end, and the second runs the menu's Starts.
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel("menu");
		Application.Step();
		Application.Step();
	}

	// one typed command; returns what it prints
	public static string Run(string line) {
		var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		switch (w[0]) {
		case "click":
			Vector3 at;
			// Two numbers are world coordinates; otherwise one word names an object, so a name
			// with a space, such as Main Camera, is reported as not found.
			if (w.Length == 3 && Number(w[1], out var x) && Number(w[2], out var y)) {
				at = new Vector3(x, y, 0);
			} else {
				var go = w.Length == 2 ? GameObject.Find(w[1]) : null;
				if (go == null) return "no active object named " + string.Join(" ", w.Skip(1)) + "\n";
				at = go.transform.position;
			}
			// At the camera's centre the viewport point is 0.5,0.5, which at the default 1024x768
			// puts the mouse at 512,384.
			var v = Camera.main.WorldToViewportPoint(at);
			Input.mousePosition = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
			// Step clears clicked and pressed at the frame's end, so each click or key lasts one
			// frame.
			Input.clicked = true;
			Application.Step();
			return "";
		case "key":
			if (w.Length != 2) return "key takes one key\n";
			Input.pressed = w[1];
			Application.Step();
			return "";
		case "wait":
			if (w.Length != 2 || !Number(w[1], out var seconds)) return "wait takes seconds\n";
			// Frames run until their count reaches seconds times 60, so wait 1 gives about 60
			// frames and wait 0 gives none.
			for (int i = 0; i < seconds / Time.deltaTime; i++) Application.Step();
			return "";
		case "show":
			return Show();
		default:
			return "unknown command: " + line + "\n";
		}
	}

	static bool Number(string s, out float value) {
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static string Show() {
		var board = new Dictionary<(int, int), char>();
		var shown = new Dictionary<string, List<string>>();
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject))) {
			var p = go.transform.position;
			// Layer 8 holds the blocks and the floor; each child image writes its letter at the
			// truncated position, so a block at (-3, 2.7) fills cell (-3, 2).
			if (go.layer == 8) {
				foreach (Transform image in go.transform) board[((int)p.x, (int)p.y)] = letters.GetValueOrDefault(image.renderer.material.name, '?');
				continue;
			}
			var parts = new List<string>();
			if (go.guiText != null && go.guiText.text != "") parts.Add("\"" + go.guiText.text + "\"");
			if (go.guiTexture != null && go.guiTexture.texture != null) parts.Add("[" + go.guiTexture.texture.name + "]");
			var r = go.renderer;
			if (r != null && r.enabled && r.material != null && r.material.mainTexture != null) parts.Add("[" + r.material.mainTexture.name + "]");
			if (go.name.EndsWith("Bar")) parts.Add(string.Format(CultureInfo.InvariantCulture, "scale {0:0.##},{1:0.##}", go.transform.localScale.x, go.transform.localScale.y));
			if (go.camera != null && go.tag != "MainCamera") parts.Add("depth " + go.camera.depth);
			if (go.audio != null) parts.Add(go.name.EndsWith("(Clone)") ? "sound, volume " + go.audio.volume : go.audio.isPlaying ? "music playing" : "music stopped");
			if (parts.Count == 0) continue;
			if (!shown.ContainsKey(go.name)) shown[go.name] = new List<string>();
			shown[go.name].Add(string.Join(" ", parts));
		}
		var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		if (board.Count > 0) {
			sb.Append("board, x -6..0, top row first:\n");
			// Rows run from the highest cell down to 0 or the lowest cell, whichever is lower, so
			// blocks at y 3 to 5 print rows 5 down to 0.
			for (int y = board.Keys.Max(k => k.Item2); y >= System.Math.Min(0, board.Keys.Min(k => k.Item2)); y--) {
				sb.Append(y.ToString().PadLeft(3) + " ");
				// Only columns -6 to 0 print, and an empty cell prints a dot.
				for (int x = -6; x <= 0; x++) sb.Append(board.GetValueOrDefault((x, y), '.'));
				sb.Append('\n');
			}
		}
		foreach (var pair in shown) {
			// The count covers every entry, while duplicates are dropped from the text, so three
			// equal sound clones print one line marked x3.
			var count = pair.Value.Count > 1 ? " x" + pair.Value.Count : "";
			sb.Append(pair.Key + count + ": " + string.Join(", ", pair.Value.Distinct()) + "\n");
		}
		return sb.ToString();
	}
}
