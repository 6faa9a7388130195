// The host's part: builds the scenes that Unity's scene files would hold. Each object a script's field
// holds is created and named after that field; missing art is a blank texture named after its field.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build is handed to Application as its scene builder; each call resets the name and material
/// tables and creates one scene's objects and scripts, and Wire fills each script's empty public
/// fields from the objects made before it.
/// </summary>
public static class Scenes {
	// what each level's scene sets: colours (mode), rows, time, HP, and its flags
	public static readonly (int mode, int rows, int time, int hp, string flags)[] levels = {
		(4, 8, 120, 30000, ""),
		(4, 9, 120, 80000, "miso"),
		(5, 9, 120, 100000, "miso color"),
		(5, 10, 150, 150000, "miso grey"),
		(5, 10, 150, 200000, "miso magic"),
		(4, 10, 150, 300000, "miso color grey"),
		(5, 11, 180, 400000, "miso color grey magic"),
		(5, 11, 180, 500000, "magic"),
		(5, 12, 180, 1000000, "miso color grey magic forever"),
		(4, 6, 120, 100000, "waves"),
	};

	/// <summary>
	/// Maps a name to the latest object created with it; a repeated name, such as each block's
	/// image, replaces the earlier entry.
	/// </summary>
	static Dictionary<string, GameObject> named;
	/// <summary>
	/// Holds one material per art name and scene, so all block images of one colour share it.
	/// </summary>
	static Dictionary<string, Material> materials;

	public static void Build(string name) {
		named = new Dictionary<string, GameObject>();
		materials = new Dictionary<string, Material>();
		// Any other name must be lv followed by a number: lv3 parses to 3 and loads levels[2],
		// while a malformed name makes int.Parse throw.
		if (name == "menu") Menu();
		else Level(int.Parse(name.Substring(2)));
	}

	static void Menu() {
		MainCamera(0, 0);
		Picture("topGui", null);
		Button("bgm", -4, -4, 13, "bgm1");
		Button("se", -3, -4, 13, "se1");
		// Level buttons sit at x -4.5 to 4.5, one unit apart, and only lv1 starts active.
		for (int i = 1; i <= 10; i++) Button("lv" + i, i - 5.5f, -2, 9, "lv" + i + "t").active = i == 1;
		Button("playGui", 3, -4, 9, "play").active = false;
		Text("highScoreGui");
		Text("maxCombGui");
		Sound("seSe");
		// The scripts come last so that Wire can find every object above by name.
		Add<statusScript>(Obj("status", 0, 0));
		Add<loadScript>(Obj("load", 0, 0));
		Add<mainScript>(Obj("menu", 0, 0));
	}

	static void Level(int stage) {
		var lv = levels[stage - 1];
		MainCamera(-3, 6.5f);
		Obj("cam", 0, 0).AddComponent<Camera>().depth = -5;
		Picture("body", "b1");
		Picture("cloth", "c1");
		Picture("beto", null);
		Obj("hpBar", 3, 13);
		Obj("timeBar", 3, 12);
		Obj("scr", 3, 11);
		foreach (var t in "scrB chain chain2 missionGui miso1g miso2g miso3g clickCntGUI clickCntGUIB missionCntGUI missionCntGUIB maxCombGUI maxCombGUIB timeCntGUI timeCntGUIB totalGUI".Split(' ')) Text(t);
		// With their renderers off, Show leaves these out until a script enables them.
		foreach (var m in "miso1 miso2 miso3 miso1m missionTime rezaltMenu".Split(' ')) Shown(m, 2, 2, m).renderer.enabled = false;
		Button("c", 3, 9, 10, "c2");
		Button("death", 3, 8, 10, "death").tag = "death";
		Button("menuBack", 3, 6, 12, "menuBack").active = false;
		foreach (var s in "se se2 seC2 seC3 seMiso seCnt seMiss seEvent".Split(' ')) Sound(s);
		foreach (var e in "eff effColor effStone effMagic eff1 eff2 eff3 eff4".Split(' ')) Prefab(Shown(e, 0, 0, e));
		Prefab(Shown("cube", 0, 0, null));
		var num = Text("num");
		Add<NumberScript>(num);
		Prefab(num);
		foreach (var colour in "red blue yellow green pirple".Split(' ')) Block<blockBehaviour>(colour, colour, colour);
		Block<blockRandomBehaviour>("randmBlock", "rainbow", "rainbow");
		Block<blockTimeBehaviour>("itemTime", "time", "time");
		// Seven wide around x -3, the floor spans -6.5 to 0.5 under the columns -6 to 0; it has no
		// children, so Show prints nothing for it.
		var floor = Obj("floor", -3, -1, 8);
		floor.transform.localScale = new Vector3(7, 1, 1);
		floor.AddComponent<Collider>();

		// the scripts, in the order their Starts must run
		var gui = Add<guiScript>(Obj("gui", 0, 0));
		gui.hp = lv.hp;
		gui.colorFlag = lv.flags.Contains("color");
		gui.greyFlag = lv.flags.Contains("grey");
		gui.magicFlag = lv.flags.Contains("magic");
		// Wire already gave se2 the sound object named se2 when gui was added; this replaces it
		// with seEvent.
		gui.se2 = named["seEvent"];
		// One spawner per board column, named x-6 to x0.
		for (int x = -6; x <= 0; x++) Add<instantNewScript>(Obj("x" + x, x, 0)).mode = lv.mode;
		var game = Obj("game", 0, 0);
		game.AddComponent<AudioSource>();
		Add<saveScript>(game);
		var click = Add<clickScript>(game);
		click.stage = stage;
		click.yyy = lv.rows;
		click.ttt = lv.time;
		click.misoFlag = lv.flags.Contains("miso");
		click.forever = lv.flags.Contains("forever");
		// Only the waves level adds a rows script, spanning x -6 to 7 and y 12 to 13.
		if (lv.flags.Contains("waves")) {
			var rows = Add<instantBehaviour>(Obj("rows", 0, 0));
			rows.mmm = lv.mode;
			rows.xmin = -6;
			rows.xmax = 7;
			rows.ymin = 12;
			rows.ymax = 13;
		}
		Add<cubeScript>(Obj("background", -3, 6));
	}

	// a block prefab: tagged by colour on layer 8, its art on the child "image"
	static void Block<T>(string name, string art, string tag) where T : MonoBehaviour, new() {
		var block = Obj(name, 0, 0, 8);
		block.tag = tag;
		block.AddComponent<Collider>();
		// This plain material is the block's own; the colour art sits on the image child, which is
		// what Show reads.
		block.AddComponent<Renderer>().material = new Material("block");
		var image = Obj("image", 0, 0, 8);
		image.AddComponent<Renderer>().material = Mat(art);
		image.transform.parent = block.transform;
		var b = block.AddComponent<T>();
		// T must declare a public field named image, or GetField gives null and this throws; Wire
		// then skips the field because it is already set.
		typeof(T).GetField("image").SetValue(b, image);
		Wire(b);
		Prefab(block);
	}

	static GameObject Obj(string name, float x, float y, int layer = 0) {
		var go = new GameObject(name) { layer = layer };
		go.transform.position = new Vector3(x, y, 0);
		named[name] = go;
		return go;
	}

	static void MainCamera(float x, float y) {
		var go = Obj("Main Camera", 0, 0);
		go.tag = "MainCamera";
		go.transform.position = new Vector3(x, y, -10);
		var cam = go.AddComponent<Camera>();
		cam.orthographicSize = 8;
		cam.depth = -1;
	}

	static GameObject Shown(string name, float x, float y, string art) {
		var go = Obj(name, x, y);
		// The material takes the object's name and a blank texture named after art, or none when
		// art is null, which Show then omits.
		go.AddComponent<Renderer>().material = new Material(name) { mainTexture = art == null ? null : Tex(art) };
		return go;
	}

	static GameObject Button(string name, float x, float y, int layer, string art) {
		var go = Shown(name, x, y, art);
		go.layer = layer;
		go.AddComponent<Collider>();
		return go;
	}

	static GameObject Text(string name) {
		var go = Obj(name, 0, 0);
		go.AddComponent<GUIText>();
		return go;
	}

	static void Picture(string name, string art) {
		Obj(name, 0, 0).AddComponent<GUITexture>().texture = art == null ? null : Tex(art);
	}

	static void Sound(string name) {
		var go = Obj(name, 0, 0);
		go.AddComponent<AudioSource>();
		go.AddComponent<seScript>();
		Prefab(go);
	}

	static GameObject Prefab(GameObject go) {
		go.prefab = true;
		// Only direct children are marked.
		foreach (Transform child in go.transform) child.gameObject.prefab = true;
		return go;
	}

	static Texture2D Tex(string name) {
		return new Texture2D(1, 1) { name = name };
	}

	static Material Mat(string name) {
		if (!materials.TryGetValue(name, out var m)) materials[name] = m = new Material(name);
		return m;
	}

	static T Add<T>(GameObject go) where T : MonoBehaviour, new() {
		var b = go.AddComponent<T>();
		Wire(b);
		return b;
	}

	// fills a script's empty fields: the scene's objects and prefabs by name, blank art, shared materials
	static void Wire(MonoBehaviour b) {
		foreach (var f in b.GetType().GetFields()) {
			if (f.IsStatic || f.GetValue(b) != null) continue;
			// An object field is filled only if an object of that name already exists; a Texture2D
			// field always gets a new blank named after the field, and a Material field gets the
			// scene's shared one.
			if (f.FieldType == typeof(GameObject) && named.TryGetValue(f.Name, out var go)) f.SetValue(b, go);
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(b, Tex(f.Name));
			else if (f.FieldType == typeof(Material)) f.SetValue(b, Mat(f.Name));
		}
	}
}
