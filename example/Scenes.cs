// Plays the Unity editor's part: builds each scene with its objects, inspector fields and prefabs.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Each builder fills a freshly cleared scene: Engine.Frame calls it by scene name once a pending
/// load becomes active, so the objects made here get Awake and Start in the next frame, after all
/// fields below are set.
/// </summary>
public static class Scenes {

	// The layer of the pawns' detectors, which ignores itself
	const int pawnLayer = 8;

	/// <summary>
	/// Must run before the first SceneManager.LoadScene, since Engine.Frame looks up the active
	/// scene's builder by name.
	/// </summary>
	public static void Register () {
		SceneManager.builders ["MainMenu"] = BuildMenu;
		SceneManager.builders ["Main"] = BuildMain;
		// The win scenes hold no objects, so once one loads, Program's status line carries only
		// the scene's name.
		SceneManager.builders ["WinMonster"] = () => {};
		SceneManager.builders ["WinMinions"] = () => {};
		// With both orders added, no two layer 8 boxes form a trigger pair, so detectors and cores
		// of any pawns never meet each other, only boxes on other layers such as the tiles and
		// power-ups on layer 0.
		Physics.IgnoreLayerCollision (pawnLayer, pawnLayer);
	}

	static void BuildMenu () {
		MainMenu menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.controllerChecker = new GameObject ("Controller Checker").AddComponent<Gamepad> ();
		menu.controllerChecker.controllerType = Gamepad.e_controller_type.MENU;
		menu.playButton = new GameObject ("Play").AddComponent<Button> ();
		// Program's click command finds these buttons by object name, so a line such as click=Play
		// depends on the names Play and Quit.
		menu.playButton.onClick.AddListener (menu.OnClickPlay);
		new GameObject ("Quit").AddComponent<Button> ().onClick.AddListener (menu.OnClickQuit);
	}

	static void BuildMain () {
		GameObject camera = new GameObject ("Main Camera");
		SoundDispenser sounds = camera.AddComponent<SoundDispenser> ();
		sounds.sourceEffects = camera.AddComponent<AudioSource> ();
		sounds.minionCry1 = new AudioClip { name = "minionCry1" };
		sounds.minionCry2 = new AudioClip { name = "minionCry2" };
		sounds.minionDying = new AudioClip { name = "minionDying" };
		sounds.monsterSpawn = new AudioClip { name = "monsterSpawn" };
		sounds.monsterEating = new AudioClip { name = "monsterEating" };
		sounds.altarActivated = new AudioClip { name = "altarActivated" };
		sounds.winMonster = new AudioClip { name = "winMonster" };
		sounds.winMinions = new AudioClip { name = "winMinions" };

		// The minion is a prefab, outside the scene: the three minions at the end and the
		// power-ups' prefabMinion both come from it, which is why it is built first.
		GameObject minion = Pawn ("Minion", Movements.e_pawn_type.MINION, new Vector3 (), false);
		GameObject referee = new GameObject ("Referee");
		GameDirector director = referee.AddComponent<GameDirector> ();
		director.scr = new GameObject ("MinionJauge").AddComponent<MinionJaugeScript> ();
		director.scrDe = new GameObject ("TimeJauge").AddComponent<MinionJaugeScript> ();
		referee.AddComponent<PowerUpSpawner> ().prefabPowerUp = PowerUpPrefab (minion);

		MapMaker map = new GameObject ("MapMaker").AddComponent<MapMaker> ();
		map.prefabWall = Tile ("Wall", "Untagged");
		map.prefabFloor = Tile ("Floor", "Floor");
		map.prefabIntersection = Tile ("Intersection", "Floor");
		map.prefabPassageZiggurat = Tile ("PassageZiggurat", "Floor");
		map.prefabCentreZiggurat = AltarPrefab ();
		map.prefabUnvisibleWallZiggurat = Tile ("UnvisibleWallZiggurat", "Untagged");
		map.prefabUnvisibleWallSpawn = Tile ("UnvisibleWallSpawn", "Untagged");
		map.prefabUnvisibleFloorSpawn = Tile ("UnvisibleFloorSpawn", "Floor");
		map.prefabSpawnMonster = Tile ("SpawnMonster", "Floor");
		map.referee = referee;

		MinionManager minions = new GameObject ("MinionManager").AddComponent<MinionManager> ();
		minions.prefabCursorFocus = new GameObject ("CursorFocus", false);
		minions.prefabCursorFocus.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "cursor" };

		// The monster on the m cell of world.map, the minions on its p cells
		Gamepad monsterPad = new GameObject ("Monster Gamepad").AddComponent<Gamepad> ();
		monsterPad.controllerType = Gamepad.e_controller_type.MONSTER;
		monsterPad.monsterMovements = Pawn ("Monster", Movements.e_pawn_type.MONSTER, new Vector3 (8, 4, -1), true).GetComponent<Movements> ();
		Gamepad minionPad = new GameObject ("Minion Gamepad").AddComponent<Gamepad> ();
		minionPad.controllerType = Gamepad.e_controller_type.MINION;
		minionPad.minionsManager = minions;
		// Instantiate copies the prefab's hierarchy and remaps references inside it, so each
		// copy's detectors point theMinion at that copy; x from 1 to 3 gives minions at (1, 5,
		// -1), (2, 5, -1) and (3, 5, -1).
		for (int x = 1; x <= 3; x++)
			Object.Instantiate (minion, new Vector3 (x, 5, -1), Quaternion.identity);
	}

	static GameObject Tile (string name, string tag) {
		GameObject tile = new GameObject (name, false);
		tile.tag = tag;
		tile.AddComponent<BoxCollider> ();
		// Only tagged tiles, the floor kinds and the altar, get a FloorSlot; walls stay Untagged
		// without one, and every tile's box keeps the unit size and is not a trigger.
		if (tag != "Untagged")
			tile.AddComponent<FloorSlot> ();
		return tile;
	}

	static GameObject AltarPrefab () {
		GameObject altar = Tile ("CentreZiggurat", "Checkpoint");
		Checkpoint checkpoint = altar.AddComponent<Checkpoint> ();
		checkpoint.position1 = Child (altar, "position1", 0, 0, -1);
		checkpoint.position2 = Child (altar, "position2", -0.15f, -0.15f, -1);
		checkpoint.position3 = Child (altar, "position3", 0.15f, -0.15f, -1);
		checkpoint.position4 = Child (altar, "position4", -0.15f, 0.15f, -1);
		checkpoint.position5 = Child (altar, "position5", 0.15f, 0.15f, -1);
		checkpoint.spriteManager = Child (altar, "spriteManager", 0, 0, 0);
		checkpoint.spriteManager.AddComponent<SpriteRenderer> ();
		AltarAnimations sprites = checkpoint.spriteManager.AddComponent<AltarAnimations> ();
		sprites.spriteCharging = new Sprite { name = "altar charging" };
		sprites.spriteCharged = new Sprite { name = "altar charged" };
		sprites.spriteNotCharging = new Sprite { name = "altar not charging" };
		return altar;
	}

	static GameObject PowerUpPrefab (GameObject minion) {
		GameObject powerUp = new GameObject ("PowerUp", false);
		Trigger (powerUp);
		PowerUp script = powerUp.AddComponent<PowerUp> ();
		// The minion prefab lies outside the power-up's hierarchy, so Instantiate leaves every
		// copied power-up pointing at the prefab itself.
		script.prefabMinion = minion;
		script.sprite = Child (powerUp, "Sprite", 0, 0, 0);
		script.sprite.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "power-up" };
		return powerUp;
	}

	// A pawn stands at z -1, its detectors over the tiles at z 0
	static GameObject Pawn (string name, Movements.e_pawn_type type, Vector3 position, bool inScene) {
		GameObject pawn = new GameObject (name, inScene);
		pawn.transform.position = position;
		Movements movements = pawn.AddComponent<Movements> ();
		movements.pawnType = type;
		pawn.AddComponent<Detectors> ();

		GameObject sprite = Child (pawn, "Sprite", 0, 0, 0);
		sprite.AddComponent<SpriteRenderer> ();
		// MonsterAnimations derives from MinionSprites, so one variable holds either; the cast
		// below gives null for a minion, leaving monsterSpritesManager unset and skipping the
		// attack sprite.
		MinionSprites sprites = type == Movements.e_pawn_type.MINION ? sprite.AddComponent<MinionSprites> () : sprite.AddComponent<MonsterAnimations> ();
		sprites.spriteUp = new Sprite { name = name + " up" };
		sprites.spriteRight = new Sprite { name = name + " right" };
		sprites.spriteDown = new Sprite { name = name + " down" };
		sprites.spriteLeft = new Sprite { name = name + " left" };
		sprites.spriteStop = new Sprite { name = name + " stop" };
		movements.minionSpritesManager = sprites;
		movements.monsterSpritesManager = sprites as MonsterAnimations;
		if (movements.monsterSpritesManager)
			movements.monsterSpritesManager.spriteAttack = new Sprite { name = name + " attack" };

		// Row i becomes the detector's e_pos value i: the centre, then one cell up, down, right
		// and left, each at z 1 over the pawn.
		float[,] offsets = { { 0, 0 }, { 0, 1 }, { 0, -1 }, { 1, 0 }, { -1, 0 } };
		for (int i = 0; i < 5; i++) {
			Detector detector = Child (pawn, "Detector", offsets [i, 0], offsets [i, 1], 1).AddComponent<Detector> ();
			detector.position = (Detector.e_pos)i;
			detector.theMinion = pawn;
			Trigger (detector.gameObject).gameObject.layer = pawnLayer;
		}
		GameObject core = Child (pawn, "Core", 0, 0, 0);
		core.tag = type == Movements.e_pawn_type.MINION ? "MinionCore" : "MonsterCore";
		core.layer = pawnLayer;
		Trigger (core);
		// Only minions get this tag, which is how Program's status lists them; the monster stays
		// Untagged and is found by its name.
		if (type == Movements.e_pawn_type.MINION)
			pawn.tag = "Minion";
		return pawn;
	}

	/// <summary>
	/// The child starts in the scene, but taking a parent removes it from Engine.roots, so a
	/// prefab's children stay out of the scene with it; the parent setter keeps the world position
	/// just set.
	/// </summary>
	static GameObject Child (GameObject parent, string name, float x, float y, float z) {
		GameObject child = new GameObject (name);
		child.transform.position = parent.transform.position + new Vector3 (x, y, z);
		child.transform.parent = parent.transform;
		return child;
	}

	// A small trigger box, that touches only what is under it
	static BoxCollider Trigger (GameObject o) {
		// Boxes overlap while their centres are closer than half their summed sizes on every axis:
		// a 0.2 box and a unit tile meet below 0.6 apart, so at 0.5 they touch and at 0.7 they do
		// not.
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.isTrigger = true;
		box.size = new Vector3 (0.2f, 0.2f, 0.2f);
		return box;
	}
}
