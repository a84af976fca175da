/*
 * Builds one scene on the stub engine: it registers the prefabs that scripts load, adds the menu
 * (GUI, level buttons, counters, page indicator) and a playfield (camera, Hand, wood pieces,
 * fireflies, growing colliders and light). It then drives frames with a scripted mouse for hover,
 * click and drag, fakes a level load and a level change, records stars and prints what resulted.
 * Engine.Frame visits objects in the order they were made, so the order of the Make calls is also
 * the order of Start and Update calls. Every Frame advances Time by a fixed 0.02 s, and 153 frames
 * run in all.
 */
using UnityEngine;

/// <summary>
/// Does Unity's part on the stand-in: builds one scene from the project's components, runs its
/// frames with a scripted mouse, and prints what the player would see. The player's progress comes
/// from PlayerPrefs.txt in the working directory.
/// </summary>
public class Program {

	/// <summary>
	/// The position is set before the parent, and the stub's parent setter keeps the world
	/// position, so the object sits at the given world point. For example, Wood1 at -3.5 under
	/// Pieces at -3 gets a local offset of -0.5.
	/// </summary>
	static GameObject Make (string name, string tag, Vector3 position, GameObject parent = null) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.transform.position = position;
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	/// <summary>
	/// A wood piece on layer 8, which Physics.Raycast only reaches when its mask has bit 1 &lt;&lt;
	/// 8. It has a unit box around its position, a renderer whose material starts without a shader,
	/// and ActionOnClick so that a click destroys it.
	/// </summary>
	static GameObject Wood (string name, Vector3 position, GameObject parent = null) {
		GameObject wood = Make (name, "Untagged", position, parent);
		wood.layer = 8;
		wood.AddComponent<BoxCollider> ();
		wood.AddComponent<MeshRenderer> ();
		wood.AddComponent<ActionOnClick> ();
		return wood;
	}

	/// <summary>
	/// Needs a shader on the material by the time it is called, since a new Material's shader is
	/// null.
	/// </summary>
	static string ShaderOf (GameObject wood) {
		return wood.GetComponent<MeshRenderer> ().material.shader.name;
	}

	/// <summary>
	/// Gives "none" rather than failing when the GUITexture has no texture.
	/// </summary>
	static string TextureOf (GameObject gui) {
		Texture texture = gui.GetComponent<GUITexture> ().texture;
		return texture == null ? "none" : texture.name;
	}

	public static void Main () {
		// Set before the first frame, so scripts that read the level name in Start see the menu.
		Application.loadedLevelName = "Menu";

		// The prefabs that the scripts load; art is a blank placeholder.
		GameObject luciole = Make ("Luciole", "Luciole", Vector3.zero);
		luciole.AddComponent<Rigidbody> ();
		RandomMove wander = luciole.AddComponent<RandomMove> ();
		wander.XMin = wander.YMin = wander.ZMin = -1f;
		wander.XMax = wander.YMax = wander.ZMax = 1f;
		wander.speed = 1f;
		// RegisterPrefab takes the prefab out of the scene, so it never updates or counts as a
		// firefly itself; only copies made from it do.
		Engine.RegisterPrefab ("Luciole", luciole);
		// Each of these prefabs is tagged with its own name, which lets the last line count the
		// GUILoading copies by tag.
		foreach (string name in new[] { "CFXM_LucioleVerte", "CFXM_LucioleJaune", "CFXM_LucioleBleue", "GUILoading" }) {
			Engine.RegisterPrefab (name, Make (name, name, Vector3.zero));
		}

		LevelPerfectData manager = Make ("Manager", "Manager", Vector3.zero).AddComponent<LevelPerfectData> ();

		// UniqueSurvivor hit-tests the GUITextures on this object and its children. The button at
		// viewport (0.9, 0.9) is pixel (720, 540), and its inset covers x 680 to 760 and y 520 to
		// 560. No mouse position below falls inside it, so the GUI never takes a press here.
		GameObject gui = Make ("GUI", "GUI", Vector3.zero);
		gui.AddComponent<UniqueSurvivor> ();
		gui.AddComponent<GUITexture> ();
		gui.AddComponent<GUITextureInit> ();
		LoadingScreen loading = gui.AddComponent<LoadingScreen> ();
		Make ("GUIButton", "Untagged", new Vector3 (0.9f, 0.9f, 0f), gui).AddComponent<GUITexture> ().pixelInset = new Rect (-40f, -20f, 80f, 40f);

		SceneParam code = Make ("Code", "Code", Vector3.zero).AddComponent<SceneParam> ();
		code.GuiTexture = new Texture2D { name = "MenuBackground" };

		Font disabled = new Font { name = "DisabledFont" };
		// Six buttons, two per page on three pages, with the page in x. The index page * 2 + slot
		// gives, for example, page 2 and slot 1 index 5, which is level 6.
		LevelCheck[] levels = new LevelCheck[6];
		for (int page = 0; page < 3; ++page) {
			GameObject menu = Make ("GUIMainMenu" + (page + 1), "Menu", new Vector3 (page, 0f, 0f));
			menu.AddComponent<GUIGoToPointByVelocity> ().Active = page == 0;
			for (int slot = 0; slot < 2; ++slot) {
				GameObject button = Make ("Level", "Untagged", Vector3.zero, menu);
				button.AddComponent<MenuCoord> ().X = slot;
				LevelCheck level = levels [page * 2 + slot] = button.AddComponent<LevelCheck> ();
				level.Level = page * 2 + slot + 1;
				level.World = 1;
				level.DisabledFont = disabled;
				button.AddComponent<ClicOnGUITexture> ();
				// The button carries no GUIText of its own, so the output loop's
				// GetComponentsInChildren finds this child first.
				Make ("Text", "Untagged", Vector3.zero, button).AddComponent<GUIText> ().font = new Font { name = "Font" };
			}
		}

		GUIWorldAcornCounter acorns = Make ("AcornCounter", "Untagged", Vector3.zero).AddComponent<GUIWorldAcornCounter> ();
		GUIWorldBonusCounter bonuses = Make ("BonusCounter", "Untagged", Vector3.zero).AddComponent<GUIWorldBonusCounter> ();
		acorns.LevelPerWorld = bonuses.LevelPerWorld = 16;
		acorns.CurrentWorld = bonuses.CurrentWorld = 1;
		// The GUIText is added after the counter, which does no harm, since nothing runs before
		// the first Frame.
		acorns.gameObject.AddComponent<GUIText> ();
		bonuses.gameObject.AddComponent<GUIText> ();

		GameObject indicator = Make ("PageIndicator", "Untagged", Vector3.zero);
		RefreshPages pages = indicator.AddComponent<RefreshPages> ();
		pages.Select = new Texture2D { name = "Select" };
		pages.NoSelect = new Texture2D { name = "NoSelect" };
		GUITexture[] pageTextures = new GUITexture[3];
		for (int page = 0; page < 3; ++page) {
			pageTextures [page] = Make ("GUIPage" + (page + 1), "Untagged", Vector3.zero, indicator).AddComponent<GUITexture> ();
		}

		GameObject camera = Make ("Camera", "MainCamera", new Vector3 (0f, 0f, -10f));
		camera.AddComponent<Camera> ();
		// The Rigidbody lets the engine's loop move the camera by its velocity each frame.
		camera.AddComponent<Rigidbody> ();
		MoveCamera move = camera.AddComponent<MoveCamera> ();
		move.X = move.Y = true;
		move.MinX = move.MinY = -5f;
		move.MaxX = move.MaxY = 5f;
		// Made after the camera, the Hand updates after it, so a press reads what was pointed at.
		Make ("Hand", "Hand", Vector3.zero).AddComponent<Hand> ();

		// Pixel (400 + 60 x, 300 + 60 y) lies over world point (x, y) while the camera is at rest.
		GameObject group = Make ("Pieces", "WoodGroup", new Vector3 (-3f, 0f, 0f));
		// Wood1 (x -4 to -3) and Wood2 (x -3 to -2) share the WoodGroup parent, and Wood3 (x 2.5
		// to 3.5) stands alone.
		GameObject[] pieces = { Wood ("Wood1", new Vector3 (-3.5f, 0f, 0f), group), Wood ("Wood2", new Vector3 (-2.5f, 0f, 0f), group), Wood ("Wood3", new Vector3 (3f, 0f, 0f)) };
		GameObject label = Make ("Label", "Untagged", new Vector3 (0.7f, 0.6f, 0f));
		label.AddComponent<GUITexture> ();
		label.AddComponent<GUIText> ();
		// The label follows the single piece, which the click below destroys.
		label.AddComponent<LinkedDestroy> ().Link = pieces [2];

		LucioleSpawner spawner = Make ("Spawner", "Untagged", new Vector3 (0f, -2f, 0f)).AddComponent<LucioleSpawner> ();
		spawner.LucioleNb = 3;
		spawner.SpawnSpeed = 0.5f;
		GameObject cube = Make ("Cube", "Untagged", Vector3.zero);
		cube.AddComponent<BoxCollider> ().size = new Vector3 (2f, 2f, 2f);
		cube.AddComponent<GrowingCubeCollider> ().SpeedDiminutionFactor = 1f;
		GameObject sphere = Make ("Sphere", "Untagged", Vector3.zero);
		sphere.AddComponent<SphereCollider> ().radius = 1.5f;
		sphere.AddComponent<GrowingSphereCollider> ();
		GameObject light = Make ("Light", "Untagged", Vector3.zero);
		light.AddComponent<Light> ().intensity = 2f;
		light.AddComponent<GrowingLight> ().Speed = 1f;

		// The mouse rests on the single piece, moves off, rests on the group, comes back and clicks.
		Engine.Mouse (580f, 300f, false);
		Engine.Frame (5);
		string pointed = "single piece pointed: " + ShaderOf (pieces [2]);
		Engine.Mouse (400f, 450f, false);
		Engine.Frame (5);
		pointed += ", left: " + ShaderOf (pieces [2]);
		Engine.Mouse (190f, 300f, false);
		Engine.Frame (5);
		pointed += "; group pointed: " + ShaderOf (pieces [0]) + " and " + ShaderOf (pieces [1]);
		Engine.Mouse (580f, 300f, false);
		Engine.Frame (5);
		pointed += ", left: " + ShaderOf (pieces [0]) + " and " + ShaderOf (pieces [1]);
		// Held for one frame only: Frame copies held into heldBefore, so GetMouseButtonDown is
		// true in this frame alone.
		Engine.Mouse (580f, 300f, true);
		Engine.Frame ();
		Engine.Mouse (580f, 300f, false);
		Engine.Frame (5);

		// A press on empty space, dragged to the right, then released.
		Engine.Mouse (400f, 450f, true);
		Engine.Frame ();
		// Twenty steps of 20 px take the held mouse from x 400 to 800.
		for (int step = 1; step <= 20; ++step) {
			Engine.Mouse (400f + 20f * step, 450f, true);
			Engine.Frame ();
		}
		Engine.Mouse (800f, 450f, false);
		Engine.Frame (50);

		// A level loads, then the level changes with a new scene texture.
		string before = TextureOf (gui);
		loading.loading_on = true;
		// Five frames of loading, then one frame after it ends, before the level name and the
		// scene texture change.
		Application.isLoadingLevel = true;
		Engine.Frame (5);
		Application.isLoadingLevel = false;
		Engine.Frame ();
		code.GuiTexture = new Texture2D { name = "Level1Background" };
		Application.loadedLevelName = "Level1";
		Engine.Frame (50);

		// A level's end records its stars.
		manager.Stars [0] [0] [0] = 3;
		// Only this one star is set, so any total printed includes these 3. The ExternalCall line
		// that the stub prints appears before the results below.
		manager.RefreshScore ();

		System.Console.WriteLine ("Acorns: " + acorns.GetComponent<GUIText> ().text);
		System.Console.WriteLine ("Bonuses: " + bonuses.GetComponent<GUIText> ().text);
		string buttons = "";
		string slots = "";
		foreach (LevelCheck level in levels) {
			// The first GUIText in the hierarchy is the Text child, since the button itself has
			// none.
			GUIText text = level.GetComponentsInChildren<GUIText> () [0];
			buttons += " " + text.text + (level.GetComponent<ClicOnGUITexture> ().Disable ? " locked" : " open") + " (" + text.font.name + ")";
			slots += " (" + level.transform.position.x.ToString ("0.00") + ", " + level.transform.position.y.ToString ("0.00") + ")";
		}
		System.Console.WriteLine ("Level buttons:" + buttons);
		System.Console.WriteLine ("Star total: " + manager.TotalStar);
		System.Console.WriteLine ("GUI texture: " + before + ", after the level change: " + TextureOf (gui));
		System.Console.WriteLine ("Pages: " + pageTextures [0].texture.name + " " + pageTextures [1].texture.name + " " + pageTextures [2].texture.name);
		System.Console.WriteLine ("Menu slots:" + slots);
		System.Console.WriteLine ("Pointing: " + pointed);
		System.Console.WriteLine ("Pieces left after the click: " + (pieces [0] != null) + " " + (pieces [1] != null) + " " + (pieces [2] != null));
		System.Console.WriteLine ("Camera after the drag: (" + camera.transform.position.x.ToString ("0.00") + ", " + camera.transform.position.y.ToString ("0.00") + ")");
		GameObject[] fireflies = GameObject.FindGameObjectsWithTag ("Luciole");
		// Reads the child of the first firefly in scene order. All three particle prefabs are
		// registered, so the spawner's colour finds its particle whichever it is.
		System.Console.WriteLine ("Fireflies: " + fireflies.Length + ", the first carrying " + fireflies [0].transform.GetChild (0).name);
		System.Console.WriteLine ("Colliders: size " + cube.GetComponent<BoxCollider> ().size.y.ToString ("0.00") + ", radius " + sphere.GetComponent<SphereCollider> ().radius.ToString ("0.00"));
		System.Console.WriteLine ("Light: " + light.GetComponent<Light> ().intensity.ToString ("0.00"));
		// The stub's == makes a destroyed object equal null, so this is true once the label is
		// destroyed.
		System.Console.WriteLine ("Label gone: " + (label == null));
		System.Console.WriteLine ("Loading screens: " + GameObject.FindGameObjectsWithTag ("GUILoading").Length);
	}
}
