/*
 * Runs each script's job through its components on the stub engine's frames and asserts on the
 * results. Every fact starts from an emptied engine and builds only the objects it needs, then
 * drives Engine.Mouse and Engine.Frame. All engine state is static, so parallel runs are turned
 * off. Because Engine.Clear gives PlayerPrefs an empty dictionary, the file on disk is never read
 * here. The prefs start empty, and each test writes the keys it needs.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job of the scripts, run through their components on the stand-in's frames. With the
// camera at rest, pixel (400 + 60 x, 300 + 60 y) lies over world point (x, y).
public class JobTests {

	/// <summary>
	/// xUnit makes a new instance for each fact, so every fact starts from a cleared scene, prefab
	/// set, clock, mouse and prefs.
	/// </summary>
	public JobTests () {
		Engine.Clear ();
	}

	/// <summary>
	/// x and y are world coordinates: the position is set before the parent, and the stub's parent
	/// setter keeps it.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0f, float y = 0f) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.transform.position = new Vector3 (x, y, 0f);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	/// <summary>
	/// A unit box on layer 8 centred on (x, 0, 0), with a renderer and ActionOnClick.
	/// </summary>
	static GameObject Wood (float x, GameObject parent = null) {
		GameObject wood = Make ("Wood", "Untagged", parent, x);
		wood.layer = 8;
		wood.AddComponent<BoxCollider> ();
		wood.AddComponent<MeshRenderer> ();
		wood.AddComponent<ActionOnClick> ();
		return wood;
	}

	/// <summary>
	/// Null means that no shader was ever set, that is, the piece was never lit or restored.
	/// </summary>
	static string Lit (GameObject wood) {
		Shader shader = wood.GetComponent<MeshRenderer> ().material.shader;
		return shader == null ? null : shader.name;
	}

	// The GUI, a camera with MoveCamera and the Hand, in the order that their Updates need.
	static GameObject PointingScene () {
		Make ("GUI", "GUI").AddComponent<UniqueSurvivor> ();
		GameObject camera = Make ("Camera", "MainCamera");
		// Set before MoveCamera is added; z -10 puts the camera in front of the pieces at z 0. The
		// limits of 50 are far wider than any drag here.
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<Rigidbody> ();
		MoveCamera move = camera.AddComponent<MoveCamera> ();
		move.X = move.Y = true;
		move.MinX = move.MinY = -50f;
		move.MaxX = move.MaxY = 50f;
		Make ("Hand", "Hand").AddComponent<Hand> ();
		return camera;
	}

	[Fact]
	public void AcornCountSumsTheWorldsAcornsOverItsMaximum () {
		PlayerPrefs.SetInt ("World21Acorn", 5);
		PlayerPrefs.SetInt ("World23Acorn", 2);
		PlayerPrefs.SetInt ("World11Acorn", 9);
		// With world 2, only the World2 keys count: 5 + 2 = 7, and World11Acorn is left out.
		Make ("Manager", "Manager").AddComponent<LevelPerfectData> ();
		GameObject counter = Make ("Acorns");
		GUIText text = counter.AddComponent<GUIText> ();
		GUIWorldAcornCounter acorns = counter.AddComponent<GUIWorldAcornCounter> ();
		acorns.LevelPerWorld = 16;
		acorns.CurrentWorld = 2;
		Engine.Frame ();
		Assert.Equal ("7/155", text.text);
	}

	[Fact]
	public void BonusCountIsOverThreePerLevel () {
		PlayerPrefs.SetInt ("World13Bonus", 3);
		PlayerPrefs.SetInt ("World12Bonus", 2);
		// World 1 with 4 levels counts levels 1 to 4: 3 + 2 = 5, and World15Bonus's 9 is left out.
		// The maximum is 3 per level × 4 = 12.
		PlayerPrefs.SetInt ("World15Bonus", 9);
		GameObject counter = Make ("Bonuses");
		GUIText text = counter.AddComponent<GUIText> ();
		GUIWorldBonusCounter bonuses = counter.AddComponent<GUIWorldBonusCounter> ();
		bonuses.LevelPerWorld = 4;
		bonuses.CurrentWorld = 1;
		Engine.Frame ();
		Assert.Equal ("5 / 12", text.text);
	}

	static GUIText LevelButton (int world, int level, Font disabled) {
		GameObject button = Make ("Level");
		LevelCheck check = button.AddComponent<LevelCheck> ();
		check.World = world;
		check.Level = level;
		check.DisabledFont = disabled;
		button.AddComponent<ClicOnGUITexture> ();
		return Make ("Text", "Untagged", button).AddComponent<GUIText> ();
	}

	[Fact]
	public void LevelOpensWithItsWorldsProgressAndUnlock () {
		// The expected pattern: level 3 of world 1 opens with progress 2, while level 4 stays
		// locked. World 2's level 1 is locked despite its progress of 5, and world 3's level 1
		// opens through WorldUnlocked3.
		PlayerPrefs.SetInt ("World1", 2);
		PlayerPrefs.SetInt ("World2", 5);
		PlayerPrefs.SetInt ("WorldUnlocked3", 1);
		Font disabled = new Font ();
		Font normal = new Font ();
		GUIText[] texts = { LevelButton (1, 3, disabled), LevelButton (1, 4, disabled), LevelButton (2, 1, disabled), LevelButton (3, 1, disabled) };
		foreach (GUIText text in texts) {
			text.font = normal;
		}
		Engine.Frame ();
		Assert.Equal ("3", texts [0].text);
		Assert.Equal (0.9f, texts [0].transform.localScale.x, 4);
		bool[] locked = { false, true, true, false };
		for (int i = 0; i < texts.Length; ++i) {
			Assert.Equal (locked [i], texts [i].transform.parent.GetComponent<ClicOnGUITexture> ().Disable);
			// An open button keeps the font it was given; a locked one gets DisabledFont.
			Assert.Same (locked [i] ? disabled : normal, texts [i].font);
		}
	}

	[Fact]
	public void StarTotalIsSummedSubmittedSavedAndReadBack () {
		LevelPerfectData data = Make ("Manager", "Manager").AddComponent<LevelPerfectData> ();
		Engine.Frame ();
		// 3 + 2 = 5 stars, set after the first frame.
		data.Stars [0] [0] [0] = 3;
		data.Stars [2] [1] [15] = 2;
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter ();
		// Console output is captured to find the ExternalCall line that the stub prints, and
		// restored before any assertion.
		System.Console.SetOut (output);
		data.RefreshScore ();
		System.Console.SetOut (console);
		Assert.Contains ("ExternalCall kongregate.stats.submit(TotalStar, 5)", output.ToString ());
		Assert.Equal (5, PlayerPrefs.GetInt ("TotalStar"));
		// A second, untagged manager reads the total back in its Start from the in-memory prefs.
		LevelPerfectData next = Make ("Manager").AddComponent<LevelPerfectData> ();
		Engine.Frame ();
		Assert.Equal (5, next.TotalStar);
	}

	[Fact]
	public void GuiTextureFollowsTheCodeObjectAcrossLevelChanges () {
		Application.loadedLevelName = "Menu";
		GUITexture shown = Make ("GUI").AddComponent<GUITexture> ();
		shown.texture = new Texture ();
		shown.gameObject.AddComponent<GUITextureInit> ();
		Engine.Frame ();
		// In the menu the texture is emptied, even once a Code object exists.
		Assert.Null (shown.texture);
		SceneParam code = Make ("Code", "Code").AddComponent<SceneParam> ();
		code.GuiTexture = new Texture ();
		Engine.Frame ();
		Assert.Null (shown.texture);
		Application.loadedLevelName = "Level1";
		Engine.Frame ();
		Assert.Same (code.GuiTexture, shown.texture);
		code.GuiTexture = new Texture ();
		Application.loadedLevelName = "Level2";
		Engine.Frame ();
		Assert.Same (code.GuiTexture, shown.texture);
	}

	[Fact]
	public void PageIndicatorMarksTheActivePage () {
		GameObject indicator = Make ("Indicator");
		RefreshPages pages = indicator.AddComponent<RefreshPages> ();
		pages.Select = new Texture ();
		pages.NoSelect = new Texture ();
		GUITexture[] marks = new GUITexture[3];
		for (int i = 0; i < 3; ++i) {
			Make ("GUIMainMenu" + (i + 1), "Menu").AddComponent<GUIGoToPointByVelocity> ().Active = i == 1;
			// GUIPage3 hangs under GUIPage1, not under the indicator, so the lookup must reach
			// grandchildren. Menu page 2 is the active one.
			marks [i] = Make ("GUIPage" + (i + 1), "Untagged", i == 2 ? marks [0].gameObject : indicator).AddComponent<GUITexture> ();
		}
		Engine.Frame ();
		Assert.Same (pages.NoSelect, marks [0].texture);
		Assert.Same (pages.Select, marks [1].texture);
		Assert.Same (pages.NoSelect, marks [2].texture);
	}

	[Fact]
	public void MenuItemTakesItsSlotFromTheMenuAncestor () {
		GameObject menu = Make ("GUIMainMenu2", "Menu", null, 1f, 2f);
		// Row sits at world (5, 5) between the item and the menu; the item still ends at (1.36,
		// 2.6), placed from the "Menu"-tagged ancestor at (1, 2).
		MenuCoord item = Make ("Item", "Untagged", Make ("Row", "Untagged", menu, 5f, 5f)).AddComponent<MenuCoord> ();
		item.X = 2f;
		item.Y = 1f;
		Engine.Frame ();
		Assert.Equal (1.36f, item.transform.position.x, 4);
		Assert.Equal (2.6f, item.transform.position.y, 4);
	}

	[Fact]
	public void PointingLightsWhatIsUnderTheCursorAndRestoresItWhenLeft () {
		PointingScene ();
		GameObject single = Wood (3f);
		GameObject group = Make ("Group", "WoodGroup", null, -3f);
		GameObject[] pieces = { Wood (-3.5f, group), Wood (-2.5f, group) };
		GameObject ball = Make ("Ball", "Ball", pieces [0]);
		ball.AddComponent<MeshRenderer> ();
		// (580, 300) is world (3, 0), the single piece. (400, 450) is (0, 2.5), where nothing
		// lies. (250, 300) is (-2.5, 0), inside Wood2's box, and lights both pieces of its group.
		// The Ball child's renderer stays untouched.
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		Assert.Equal ("Self-Illumin/Diffuse", Lit (single));
		Engine.Mouse (400f, 450f, false);
		Engine.Frame ();
		Assert.Equal ("Diffuse", Lit (single));
		Engine.Mouse (250f, 300f, false);
		Engine.Frame ();
		Assert.Equal ("Self-Illumin/Diffuse", Lit (pieces [0]));
		Assert.Equal ("Self-Illumin/Diffuse", Lit (pieces [1]));
		Assert.Null (Lit (ball));
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		Assert.Equal ("Diffuse", Lit (pieces [0]));
		Assert.Null (Lit (ball));
	}

	[Fact]
	public void LayerElevenBlocksWhatLiesBehindIt () {
		PointingScene ();
		GameObject wood = Wood (3f);
		GameObject blocker = Make ("Blocker", "Untagged", null, 3f);
		// The blocker at z -2 is hit 7.5 along the ray from z -10, nearer than the wood at 9.5, so
		// the raycast's nearest hit is the blocker.
		blocker.transform.position = new Vector3 (3f, 0f, -2f);
		blocker.layer = 11;
		blocker.AddComponent<BoxCollider> ();
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		Assert.Null (Lit (wood));
		Assert.Null (GameObject.FindGameObjectWithTag ("Hand").GetComponent<Hand> ().PointedObject);
	}

	[Fact]
	public void ClickRemovesTheGroupAndTheNextPieceLights () {
		PointingScene ();
		GameObject group = Make ("Group", "WoodGroup", null, -3f);
		GameObject[] pieces = { Wood (-3.5f, group), Wood (-2.5f, group) };
		GameObject next = Wood (3f);
		// Pointing and pressing happen in the same first frame, and the whole group goes, not just
		// Wood1 under the cursor.
		Engine.Mouse (190f, 300f, true);
		Engine.Frame ();
		Assert.True (pieces [0] == null && pieces [1] == null);
		// ActionOnClick reset the Hand before the destroy, so no pointer to a removed piece is
		// left.
		Assert.Null (GameObject.FindGameObjectWithTag ("Hand").GetComponent<Hand> ().PointedObject);
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		Assert.Equal ("Self-Illumin/Diffuse", Lit (next));
	}

	[Fact]
	public void ClickOnTheGuiRemovesNothing () {
		PointingScene ();
		GameObject wood = Wood (3f);
		// Viewport (0.7, 0.5) is pixel (560, 300). The inset covers 520 to 600 by 280 to 320, so
		// (580, 300) lies over the GUI.
		GameObject button = Make ("Button", "Untagged", GameObject.FindGameObjectWithTag ("GUI"), 0.7f, 0.5f);
		button.AddComponent<GUITexture> ().pixelInset = new Rect (-40f, -20f, 80f, 40f);
		Engine.Mouse (580f, 300f, true);
		Engine.Frame (2);
		Assert.True (wood != null);
		// An empty inset hits only pixel (560, 300). The release frame in between lets
		// GetMouseButtonDown fire again on the next press.
		button.GetComponent<GUITexture> ().pixelInset = new Rect ();
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		Engine.Mouse (580f, 300f, true);
		Engine.Frame ();
		Assert.True (wood == null);
	}

	[Fact]
	public void DragPushesTheCameraAgainstTheMouseThenItComesToRest () {
		GameObject camera = PointingScene ();
		// (400, 450) is world (0, 2.5), where no collider lies, so the press starts a drag.
		Engine.Mouse (400f, 450f, true);
		Engine.Frame ();
		for (int step = 1; step <= 10; ++step) {
			Engine.Mouse (400f + 20f * step, 450f, true);
			Engine.Frame ();
		}
		Rigidbody body = camera.GetComponent<Rigidbody> ();
		Assert.True (body.velocity.x < -1f && body.velocity.y == 0f);
		Assert.True (camera.transform.position.x < 0f);
		Engine.Mouse (600f, 450f, false);
		Engine.Frame (100);
		// Exactly zero: the camera comes fully to rest within 100 frames.
		Assert.Equal (0f, body.velocity.magnitude);
	}

	[Fact]
	public void PressOnAPointedObjectStartsNoDrag () {
		GameObject camera = PointingScene ();
		Wood (3f);
		Engine.Mouse (580f, 300f, false);
		Engine.Frame ();
		// Step 0 presses at the pointed piece's pixel, and the following steps drag right; the
		// camera must not move at all.
		for (int step = 0; step <= 10; ++step) {
			Engine.Mouse (580f + 20f * step, 300f, true);
			Engine.Frame ();
		}
		Assert.Equal (0f, camera.transform.position.x);
	}

	[Fact]
	public void FirefliesSpawnOnePerPeriodUpToTheirNumberWithTheirParticle () {
		GameObject luciole = Make ("Luciole", "Luciole");
		luciole.AddComponent<Rigidbody> ();
		luciole.AddComponent<RandomMove> ();
		Engine.RegisterPrefab ("Luciole", luciole);
		Engine.RegisterPrefab ("CFXM_LucioleBleue", Make ("CFXM_LucioleBleue"));
		LucioleSpawner spawner = Make ("Spawner").AddComponent<LucioleSpawner> ();
		spawner.FireFlyColor = LucioleSpawner.FireFlyColorType.Blue;
		spawner.LucioleNb = 2;
		spawner.SpawnSpeed = 0.5f;
		// 30 frames are 0.6 s at 0.02 s each; with SpawnSpeed 0.5 one firefly is out by then.
		// After 130 frames there are two, no more than LucioleNb.
		Engine.Frame (30);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Luciole"));
		Engine.Frame (100);
		GameObject[] fireflies = GameObject.FindGameObjectsWithTag ("Luciole");
		Assert.Equal (2, fireflies.Length);
		// Scene order puts the newer copy at index 1; its first child is the copied particle.
		Assert.Equal ("CFXM_LucioleBleue", fireflies [1].transform.GetChild (0).name);
	}

	[Fact]
	public void FirefliesOutsideTheirBoundsStepBackInside () {
		Rigidbody[] bodies = new Rigidbody[4];
		for (int i = 0; i < 4; ++i) {
			// Four fireflies at the corners (±5, ±5), outside bounds of ±1.
			GameObject firefly = Make ("Luciole", "Untagged", null, i < 2 ? 5f : -5f, i % 2 == 0 ? 5f : -5f);
			bodies [i] = firefly.AddComponent<Rigidbody> ();
			RandomMove move = firefly.AddComponent<RandomMove> ();
			move.particle = Make ("Particle");
			move.XMin = move.YMin = move.ZMin = -1f;
			move.XMax = move.YMax = move.ZMax = 1f;
			move.speed = 1f;
		}
		Engine.Frame (100);
		foreach (Rigidbody body in bodies) {
			// A negative product of velocity and position on each axis means that the firefly
			// heads back toward the bounds.
			Assert.True (body.velocity.x * body.transform.position.x < 0f && body.velocity.y * body.transform.position.y < 0f);
		}
	}

	[Fact]
	public void CollidersCollapseThenGrowBackToTheirSize () {
		BoxCollider box = Make ("Cube").AddComponent<BoxCollider> ();
		box.size = new Vector3 (2f, 2f, 2f);
		box.gameObject.AddComponent<GrowingCubeCollider> ().SpeedDiminutionFactor = 1f;
		SphereCollider slow = Make ("Sphere").AddComponent<SphereCollider> ();
		slow.gameObject.AddComponent<GrowingSphereCollider> ().SpeedDiminutionFactor = 2f;
		SphereCollider instant = Make ("Sphere").AddComponent<SphereCollider> ();
		instant.radius = 1.5f;
		instant.gameObject.AddComponent<GrowingSphereCollider> ();
		Engine.Frame ();
		// After one frame the box and the slow sphere have nearly collapsed. The sphere with no
		// factor set stays at 1.5.
		Assert.True (box.size.y < 0.1f && slow.radius < 0.1f);
		Assert.Equal (1.5f, instant.radius);
		Engine.Frame (110);
		Assert.Equal (2f, box.size.y, 2);
		// The slow sphere returns to the stub's default radius of 0.5 within 111 frames.
		Assert.Equal (0.5f, slow.radius, 2);
	}

	[Fact]
	public void LightGrowsToItsIntensityAndHoldsIt () {
		Light light = Make ("Light").AddComponent<Light> ();
		light.intensity = 2f;
		light.gameObject.AddComponent<GrowingLight> ().Speed = 1f;
		Engine.Frame ();
		Assert.True (light.intensity < 0.1f);
		Engine.Frame (150);
		// Exactly 2 after 151 frames: the light stops at its intensity rather than overshooting
		// it.
		Assert.Equal (2f, light.intensity);
	}

	[Fact]
	public void LabelFadesAndGoesOnceItsLinkIsDestroyed () {
		GameObject link = Make ("Wood");
		GameObject label = Make ("Label");
		GUITexture texture = label.AddComponent<GUITexture> ();
		label.AddComponent<GUIText> ();
		label.AddComponent<LinkedDestroy> ().Link = link;
		Engine.Frame (100);
		Assert.Equal (1f, texture.color.a);
		// Destroyed at once by the stub, so the link compares equal to null from here on.
		Object.Destroy (link);
		Engine.Frame (10);
		Assert.True (label != null && texture.color.a < 1f);
		Engine.Frame (50);
		// Gone within 60 frames of its link's destruction.
		Assert.True (label == null);
	}

	[Fact]
	public void LoadingScreenShowsOncePerLoad () {
		Engine.RegisterPrefab ("GUILoading", Make ("GUILoading", "GUILoading"));
		LoadingScreen screen = Make ("GUI").AddComponent<LoadingScreen> ();
		for (int load = 1; load <= 2; ++load) {
			screen.loading_on = true;
			Application.isLoadingLevel = true;
			Engine.Frame (3);
			Application.isLoadingLevel = false;
			Engine.Frame ();
			Assert.False (screen.loading_on || screen.load);
			// The count rises by one per load, since each load's screen stays; the tagged prefab
			// itself is out of the scene and not counted.
			Assert.Equal (load, GameObject.FindGameObjectsWithTag ("GUILoading").Length);
		}
	}
}
