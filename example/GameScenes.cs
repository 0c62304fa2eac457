// The contents of each scene the game loads, as its scene file would hold them: objects, components
// and field values. The engine stand-in has no scene files, so this builds them when a scene loads.
// Art is blank; clips are the placeholders under src/Resources.
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using Test;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects, components and field values of each scene when the engine loads it, keyed
/// only by scene name. Install hooks Build to sceneLoaded, and Build adds a camera before picking a
/// builder; a name with no case gets just the camera. Fields are filled either directly or through
/// Set, which finds them by name with reflection, so renaming a field in a game script breaks the
/// matching string here. Sample makes one inactive stage prefab per entry of Places, and Stage
/// matches toyCounts and the intro type to that place by its index in Places.
/// </summary>
public static class GameScenes
{
	/// <summary>The stage prefabs in PlaygroundController.NamesScenes order, with their toy counts.</summary>
	public static readonly string[] Places = { "KidRoom", "Kitchen", "WorkRoom", "ToolsHouse", "Garden", "Gorod", "Yard", "Mayak", "Acquaintance" };
	/// <summary>
	/// Parallel to Places: toyCounts[i] is the toy count for Places[i], so both arrays must keep
	/// the same length and order. Garden (index 4) gets 3 toys, which GardenProps needs because it
	/// reads ToysAll[2].
	/// </summary>
	static readonly int[] toyCounts = { 3, 2, 2, 2, 3, 2, 2, 2, 2 };

	/// <summary>Builds each scene when the engine loads it.</summary>
	public static void Install()
	{
		// Runs on every load, so loading a scene again builds a fresh copy, and calling Install
		// twice would build each scene twice.
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
	}

	static void Build(string scene)
	{
		// Added before the switch, so every scene gets a camera, including names that have no case
		// below.
		MainCamera();
		switch (scene)
		{
			case "MainMenu":
				Obj("MainMenu").AddComponent<MainMenuController>();
				break;
			case "GameMenu":
				GameMenu();
				break;
			case "Sample":
				Sample();
				break;
			case "Lac":
				Lac();
				break;
			case "LastScene":
				LastScene();
				break;
		}
	}

	/// <summary>An object with local position, scale 1 and active state, under parent.</summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to the parent, or world
		// coordinates when parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one;
		// Deactivation comes last; components added to an inactive object afterwards do not get
		// Awake until it is activated, which Stage relies on.
		go.SetActive(active);
		return go;
	}

	static Sprite Art(int width = 100, int height = 100)
	{
		// A blank texture cut whole into a sprite with its pivot at the centre.
		return Sprite.Create(new Texture2D(width, height), new Rect(Vector2.zero, new Vector2(width, height)), new Vector2(0.5f, 0.5f));
	}

	static SpriteRenderer Picture(GameObject go, int width = 100, int height = 100)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Art(width, height);
		return r;
	}

	static AudioClip Phrase(string name)
	{
		// Always reads the English folder rather than Languages.GetLanguageName; a missing clip
		// loads as null.
		return Resources.Load<AudioClip>("Sounds/Multilanguage/English/" + name);
	}

	/// <summary>Sets a serialized field by name, as the scene file does.</summary>
	static void Set(object target, string field, object value)
	{
		// Looks the field up on the runtime type only, so a private field declared on a base class
		// is not found. A missing name makes GetField return null and SetValue throw, and a value
		// of the wrong type also throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static SkeletonAnimation Skeleton(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<SkeletonAnimation>();
	}

	static void MainCamera()
	{
		// At z -10 the camera sits in front of objects at z 0; size 5.4 gives the 10.8-unit view
		// height that GetScreen.height computes.
		Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>().orthographicSize = 5.4f;
	}

	static void GameMenu()
	{
		GameObject menu = Obj("GameMenu");
		GameMenuController controller = menu.AddComponent<GameMenuController>();
		GameObject map = Obj("Map");
		map.AddComponent<Alignment>();
		// Each name must match three controller fields: the name itself, name + "Image" and name +
		// "ImageCheck".
		string[] stages = { "house1", "house2", "house3", "sad1", "sad2", "sad3", "dvor", "majak" };
		for (int i = 0; i < stages.Length; i++)
		{
			// Stage points sit 2 units apart at y 2: i = 0 gives x -7 and i = 7 gives x 7; their
			// icons sit below them at y -2.
			Set(controller, stages[i], Obj(stages[i], map.transform, -7 + 2 * i, 2));
			GameObject icon = Obj(stages[i] + "Image", map.transform, -7 + 2 * i, -2);
			Set(controller, stages[i] + "Image", icon.AddComponent<Image>());
			icon.AddComponent<Button>().enabled = false;
			icon.AddComponent<Animator>();
			Obj("Done", icon.transform).AddComponent<Image>().enabled = false;
			Set(controller, stages[i] + "ImageCheck", Art());
		}
		// The restart button gets Alignment so that ScaleDisplaySize's narrowing also moves its x
		// position.
		controller.menuRestart = Obj("MenuRestart", null, 0, 0, 0, false);
		controller.buttonRestart = Obj("ButtonRestart", null, 8.5f, 4.5f);
		controller.buttonRestart.AddComponent<Alignment>();
		controller.panelkaLevels = Obj("PanelLevels", null, 0, 0, 0, false);
		controller.PointsList = new List<GameMenuController.PointStructItem>();
		controller.PointsList2 = new List<GameMenuController.PointStructItem>();

		// One dot guide per screen ratio, 16:9 shown in the scene; each lists the dots between stages.
		ConfigureObjects guides = menu.AddComponent<ConfigureObjects>();
		// Only the 16:9 line starts active, and only it becomes the controller's lineDots.
		string[] ratios = { "43", "169", "1610" };
		foreach (string ratio in ratios)
		{
			GameObject line = Obj("LineDots" + ratio, null, 0, 0, 0, ratio == "169");
			Set(guides, "lineDots" + ratio, line);
			if (ratio == "169")
				controller.lineDots = line;
			ListDots dots = line.AddComponent<ListDots>();
			// Seven lists, one per gap between the eight stages, each holding two inactive dots.
			for (int n = 1; n <= 7; n++)
				Set(dots, "DotsList" + n, new List<GameObject> { Obj("Dot " + n + ".1", line.transform, 0, 0, 0, false), Obj("Dot " + n + ".2", line.transform, 0, 0, 0, false) });
		}
		// Only the map and the restart button are rescaled to the display.
		menu.AddComponent<ScaleDisplaySize>().GO = new List<GameObject> { map, controller.buttonRestart };
	}

	static void Sample()
	{
		GameObject canvasObj = Obj("Canvas");
		// At scale 0.01, 100 canvas units make one world unit, so the album's x of -1200 lies at
		// world x -12.
		canvasObj.transform.localScale = Vector3.one * 0.01f;
		Transform canvas = canvasObj.transform;
		GameObject playground = Obj("Playground");
		PlaygroundController pc = playground.AddComponent<PlaygroundController>();
		pc.canvas = canvasObj.AddComponent<Canvas>();
		pc.AudioSrs = playground.AddComponent<AudioSource>();
		pc.backGround = Obj("Background", canvas).AddComponent<Image>();
		pc.AdZap = Obj("AdZap", canvas).transform;
		pc.MenuObj = Obj("Menu", canvas);
		pc.MenuObj.AddComponent<Difficulty>();
		pc.Stars = new ParticleSystem[3];
		for (int i = 0; i < 3; i++)
			pc.Stars[i] = Obj("Stars " + (i + 1)).AddComponent<ParticleSystem>();

		// Made directly with a RectTransform so that StarsParent can be cast below; world y 12 is
		// well above the camera's top edge at 5.4.
		GameObject win = new GameObject("WinScreen", typeof(RectTransform));
		win.transform.position = new Vector3(0, 12, 0);
		pc.WinScreen = win;
		pc.WinScreenLable = Obj("WinScreenLable", win.transform, 0, 2, 0, false);
		GameObject stars = new GameObject("StarsParent", typeof(RectTransform));
		stars.transform.parent = win.transform;
		pc.StarsParent = (RectTransform)stars.transform;
		pc.StarsImg = new List<Filler>();
		for (int i = 0; i < 3; i++)
		{
			// Stars at x -1.5, 0 and 1.5, each starting with a fill of 0.
			GameObject star = Obj("Star " + (i + 1), stars.transform, -1.5f + 1.5f * i, 0);
			Filler filler = star.AddComponent<Filler>();
			filler.Img = star.AddComponent<Image>();
			filler.Img.fillAmount = 0;
			pc.StarsImg.Add(filler);
		}
		pc.CircleLight = Obj("Light", win.transform).AddComponent<light>();

		// The album lies on the canvas, parked as HideAlbum parks it; it shows at FinishRun.
		GameObject album = Obj("Album", canvas, -1200, -25, -10);
		// Scale 35 under the canvas's 0.01 gives a world scale of 0.35.
		album.transform.localScale = new Vector3(35, 35, 1);
		pc.Album = album;
		PlayAnimationAlbum pages = album.AddComponent<PlayAnimationAlbum>();
		pages.AlbomSkeleton = album.AddComponent<SkeletonAnimation>();
		// FinishRun at canvas (0, -50) is world (0, -0.5); StartRun repeats the album's own parked
		// position.
		pages.FinishRun = Obj("Album Finish", canvas, 0, -50, -10).transform;
		pages.StartRun = Obj("Album Start", canvas, -1200, -25, -10);
		pages.Scenes = new List<GameObject>();
		PositionInAlbum slots = album.AddComponent<PositionInAlbum>();
		for (int n = 1; n <= 8; n++)
		{
			pages.Scenes.Add(Obj("Photo " + n, album.transform));
			// A slot for each toy, then the toy's copy that SetSprite shows in its place.
			List<GameObject> list = new List<GameObject>();
			// Pages always get three slots and three copies, whatever the stage's toy count: slots
			// active and copies inactive, at x -6, 0 and 6.
			for (int copy = 0; copy < 2; copy++)
				for (int i = 0; i < 3; i++)
					list.Add(Obj((copy == 0 ? "Slot " : "Copy ") + n + "." + (i + 1), album.transform, -6 + 6 * i, 0, -1, copy == 0));
			Set(slots, "Scene" + n, list);
		}

		// PuzzlesPrefabs[i] is the stage for Places[i].
		pc.PuzzlesPrefabs = new GameObject[Places.Length];
		for (int i = 0; i < Places.Length; i++)
			pc.PuzzlesPrefabs[i] = Stage(Places[i], toyCounts[i]);
	}

	/// <summary>
	/// A stage prefab (inactive, so nothing in it runs until PlaygroundController instantiates it):
	/// a table with its toy slots, placeholder layouts on screen, toys with shadows and light, an
	/// AudioSource, and the hippo with the place's intro script.
	/// </summary>
	static GameObject Stage(string place, int toyCount)
	{
		GameObject root = Obj(place, null, 0, 0, 0, false);
		PuzzlesController puzzles = root.AddComponent<PuzzlesController>();
		puzzles.audioSound = root.AddComponent<AudioSource>();
		puzzles.spr = Art(1920, 1080);
		// y 8 puts the table above the camera's view.
		GameObject table = Obj("Table", root.transform, 0, 8);
		Picture(Obj("TableBgrd", table.transform), 900, 150);
		GameObject tableSlots = Obj("PlaceHolders", table.transform, 0, 0, 0, false);
		GameObject onScreen = Obj("PlaceHolders On Screen", root.transform);
		puzzles.TablePlaceHolders = new List<Transform>();
		puzzles.ToysAll = new List<GameObject>();
		puzzles.PlaceHolderSettings = new List<PuzzlesController.Positions>();
		// Two layouts for PlaceHolderSettings indexes 0 and 1. With 3 toys the holders sit at x
		// -6, -2.5 and 1, at y -1.5 in the first layout and -3 in the second.
		for (int layout = 0; layout < 2; layout++)
		{
			GameObject holders = Obj("Layout " + (layout + 1), onScreen.transform);
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < toyCount; i++)
				list.Add(Obj("Holder " + (i + 1), holders.transform, -6 + 3.5f * i, layout == 0 ? -1.5f : -3).transform);
			puzzles.PlaceHolderSettings.Add(new PuzzlesController.Positions { Holder = list });
		}
		for (int i = 0; i < toyCount; i++)
		{
			// Table slots at x -3, 0 and 3 for 3 toys; their parent starts inactive.
			puzzles.TablePlaceHolders.Add(Obj("Slot " + (i + 1), tableSlots.transform, -3 + 3 * i, 0).transform);
			GameObject toyObj = Obj("Toy " + (i + 1), root.transform);
			Toy toy = toyObj.AddComponent<Toy>();
			GameObject onTable = Obj(toyObj.name + " On Table", toyObj.transform, 0, 0, -1);
			Picture(onTable);
			onTable.AddComponent<BoxCollider2D>();
			ToyScript script = onTable.AddComponent<ToyScript>();
			script.enabled = false;
			GameObject shine = Obj("Shine", onTable.transform, 0, 0, 0.1f, false);
			GameObject shadow = Obj(toyObj.name + " Shadow", toyObj.transform);
			Picture(shadow);
			ToyShadowScript shadowScript = shadow.AddComponent<ToyShadowScript>();
			shadowScript.shadow = Obj("Shade", shadow.transform);
			script.shine = shine;
			script.toy = toy;
			script.Vector3PointMove = shadow;
			toy.ToyOnTable = script;
			toy.ToyOnScreen = shadowScript;
			// Light is the renderer on the inactive Shine, so it shows only once Shine is
			// activated; Program reports a toy as lit at that point.
			toy.Light = Picture(shine);
			// Every toy gets the same show and help phrases.
			toy.phraseShow = Phrase("hp-73");
			toy.phraseHelp = Phrase("hp-83");
			puzzles.ToysAll.Add(toyObj);
		}
		// The hippo starts at x 12 and its finish point is at x 4.
		GameObject hippo = Obj("Hippo", root.transform, 12, -4);
		SkeletonAnimation hippoSkeleton = hippo.AddComponent<SkeletonAnimation>();
		Transform finish = Obj("Hippo Finish", root.transform, 4, -4).transform;
		puzzles.Hippo = hippo;
		// Every intro script has these fields; the stage intros also have the table and its slots.
		System.Type[] intros = { typeof(PlayAnimationsHippoChildrenRoom), typeof(PlayAnimationsHippoKitchen), typeof(PlayAnimationsHippoTatoRoom),
			typeof(PlayAnimationsHippoHouseInstruments), typeof(PlayAnimationsHippoGarden), typeof(PlayAnimationsHippoGorod),
			typeof(PlayAnimationsHippoDvor), typeof(PlayAnimationsHippoMajak), typeof(PlayAnimationsHippo) };
		// The intro type is chosen by the place's index in Places, so intros must stay in that
		// order. A place not in Places gives index -1 and throws.
		Component intro = hippo.AddComponent(intros[System.Array.IndexOf(Places, place)]);
		// Every intro type needs these two fields, or Set throws.
		Set(intro, "CharacterAnimationHippo", hippoSkeleton);
		Set(intro, "finishRun", finish);
		// Only intro types that derive from PlayAnimationBase get the table fields and become
		// HippoScript.
		if (intro is PlayAnimationBase stageIntro)
		{
			Set(intro, "Table", table);
			Set(intro, "PlaceHolders", tableSlots);
			puzzles.HippoScript = stageIntro;
		}
		switch (place)
		{
			case "KidRoom":
				Set(intro, "CharacterAnimation", Skeleton("Friend", root.transform, 6, -4));
				// The candy has to go to the hippo before it goes onto its shadow.
				Toy candy = puzzles.ToysAll[0].GetComponent<Toy>();
				candy.isNotReady = true;
				candy.phraseHelpIsNotReady = Phrase("hp-12");
				break;
			case "Kitchen":
				PlayAnimationsMama mama = Skeleton("Mama", root.transform, -6, 0).gameObject.AddComponent<PlayAnimationsMama>();
				mama.location = PlayAnimationsMama.Locations.Kitchen;
				break;
			case "WorkRoom":
				Set(intro, "CharacterAnimation", Skeleton("Dad", root.transform, -6, 0));
				// Toy index 1 is the last toy, since WorkRoom and ToolsHouse each have 2.
				Set(intro, "door", Door(root, puzzles, 1));
				break;
			case "ToolsHouse":
				Set(intro, "door", Door(root, puzzles, 1));
				break;
			case "Garden":
				Set(intro, "CharacterAnimation", Skeleton("Gardener", root.transform, -6, 0));
				Set(intro, "part", Obj("Watering", root.transform, -5, 0).AddComponent<ParticleSystem>());
				GardenProps(root, puzzles);
				break;
			case "Yard":
				GameObject flower = Obj("Flower", root.transform, -8, 1);
				flower.AddComponent<BoxCollider2D>();
				ClickSwapShine swap = flower.AddComponent<ClickSwapShine>();
				swap.SRender = Picture(Obj("Flower Shine", flower.transform, 0.3f, 0.3f));
				swap.newShine = Art(120, 120);
				break;
			case "Mayak":
				Set(intro, "CharacterAnimation", Skeleton("Keeper", root.transform, -6, 0));
				// The cast holds because Mayak's index in Places selects PlayAnimationsHippoMajak
				// from intros.
				puzzles.playMajak = (PlayAnimationsHippoMajak)intro;
				// The keeper talks about the last toy before it counts.
				Toy dialog = puzzles.ToysAll[toyCount - 1].GetComponent<Toy>();
				dialog.isDialog = true;
				dialog.playMajak = puzzles.playMajak;
				break;
			case "Acquaintance":
				Set(intro, "CharacterAnimation", Skeleton("Mama", root.transform, -6, -4));
				break;
		}
		return root;
	}

	/// <summary>A door that opens on a tap and lets out the toy of that index; the door's light is that toy's LightParent.</summary>
	static SkeletonAnimation Door(GameObject root, PuzzlesController puzzles, int toyIndex)
	{
		// A tappable 2×3 collider at x -8, left of the table slots.
		GameObject door = Obj("Door", root.transform, -8, 0);
		door.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
		SkeletonAnimation skeleton = door.AddComponent<SkeletonAnimation>();
		PlayAnimation opener = door.AddComponent<PlayAnimation>();
		opener.skeleton = skeleton;
		opener.shine_animation = Obj("Door Shine", door.transform).AddComponent<DG.Tweening.DOTweenAnimation>();
		// toyIndex must be below the stage's toy count, or ToysAll throws.
		Toy toy = puzzles.ToysAll[toyIndex].GetComponent<Toy>();
		opener.toy = toy.ToyOnTable;
		toy.LightParent = Picture(Obj("Door Light", door.transform, 0, 0, 0, false));
		return skeleton;
	}

	/// <summary>The garden's props: a snail, a leaf over the second toy and a tree that drops the third.</summary>
	static void GardenProps(GameObject root, PuzzlesController puzzles)
	{
		// Reads toys 1 and 2 and table slot 2, so the stage needs at least 3 toys.
		GameObject snail = Obj("Snail", root.transform, -8, -4);
		snail.AddComponent<BoxCollider2D>();
		PlayAnimationRavluk ravluk = snail.AddComponent<PlayAnimationRavluk>();
		ravluk.CharacterAnimation = snail.AddComponent<SkeletonAnimation>();
		ravluk.finish = Obj("Snail Finish", root.transform, -2, -4).transform;

		GameObject leaf = Obj("Leaf", root.transform, 7, 1);
		leaf.AddComponent<BoxCollider2D>();
		MoveObjToVector3 mover = leaf.AddComponent<MoveObjToVector3>();
		// The leaf moves toy 2's on-table object, and its finish lies 2 units to the right of the
		// leaf.
		mover.obj = puzzles.ToysAll[1].GetComponent<Toy>().ToyOnTable.gameObject;
		mover.finish = Obj("Leaf Finish", root.transform, 9, 1).transform;
		mover.shine = Obj("Leaf Shine", leaf.transform, 0, 0, 0, false);

		GameObject tree = Obj("Apple Tree", root.transform, -8, 3);
		tree.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
		ClickToDrop dropper = tree.AddComponent<ClickToDrop>();
		// The third toy drops from the tree at y 3 to the landing point at y 0, and its target is
		// table slot 2.
		Toy apple = puzzles.ToysAll[2].GetComponent<Toy>();
		dropper.obj = apple.ToyOnTable.gameObject;
		dropper.pos = Obj("Apple Landing", root.transform, -8, 0).transform;
		dropper.placeHolder = puzzles.TablePlaceHolders[2];
		// The same inactive Tree Light serves as the apple's LightParent and as the dropper's
		// shine.
		apple.LightParent = Picture(Obj("Tree Light", tree.transform, 0, 0, 0, false));
		dropper.shine = apple.LightParent.gameObject;
	}

	static void Lac()
	{
		// The picture to reveal: a figure in each quarter, with a clear frame around each.
		Texture2D fon = new Texture2D(40, 40);
		// Each 20-pixel quarter gets a 16-pixel square with a 2-pixel clear margin: x 1 is clear,
		// x 2 to 17 coloured, x 18 and 19 clear, and x 22 coloured again.
		for (int x = 0; x < 40; x++)
			for (int y = 0; y < 40; y++)
				fon.SetPixel(x, y, x % 20 >= 2 && x % 20 < 18 && y % 20 >= 2 && y % 20 < 18 ? new Color(0.8f, 0.4f, 0.2f, 1) : Color.clear);
		// At z 1 the album lies behind the painting at z 0.
		GameObject album = Obj("Album", null, 0, 0, 1);
		PlayAnimationAlbum pages = album.AddComponent<PlayAnimationAlbum>();
		pages.AlbomSkeleton = album.AddComponent<SkeletonAnimation>();
		pages.Scenes = new List<GameObject>();
		for (int n = 1; n <= 8; n++)
			pages.Scenes.Add(Obj("Photo " + n, album.transform));

		GameObject painting = Obj("Painting");
		painting.AddComponent<SpriteRenderer>();
		painting.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
		Test2 painter = painting.AddComponent<Test2>();
		// Per TypeMode, easy reveals the whole picture.
		painter.mode = TypeMode.easy;
		painter.value = 5;
		painter.Alf = 0.5f;
		painter.Fon = fon;
		painter.AlbomSkeleton = album;
		painter.Stars = new[] { Obj("Star").AddComponent<ParticleSystem>() };
	}

	static void LastScene()
	{
		PlayAnimationsFinalScene final = Obj("FinalScene").AddComponent<PlayAnimationsFinalScene>();
		// Seven skeletons in a row at y -2, 2 units apart from x -6 to 6.
		final.CharacterAnimationCat = Skeleton("Cat", null, -6, -2);
		final.CharacterAnimationDog = Skeleton("Dog", null, -4, -2);
		final.CharacterAnimationHippo = Skeleton("Hippo", null, -2, -2);
		final.CharacterAnimationTeacher = Skeleton("Teacher", null, 0, -2);
		final.CharacterAnimationGirafaBoy = Skeleton("Giraffe", null, 2, -2);
		final.CharacterAnimationPanda = Skeleton("Panda", null, 4, -2);
		final.CharacterAnimationRacconBoy = Skeleton("Raccoon", null, 6, -2);
		final.CharacterAnimationRacconBoy.gameObject.AddComponent<MeshRenderer>();
		SpriteRenderer flash = Picture(Obj("Flash", null, 0, 0, -5), 1920, 1080);
		// A clear colour keeps the full-size flash invisible until its colour changes; it is set
		// on a private field through Set.
		flash.color = Color.clear;
		Set(final, "m_Flashlight", flash);
		// The photo starts inactive at z -4, behind the flash at z -5 as seen from the camera.
		final.foto = Obj("Photo", null, 0, 0, -4, false);
	}
}
