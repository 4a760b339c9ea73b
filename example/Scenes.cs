// The jobs' scenes, built as a Unity scene would hold them, with the inspector values set. The
// example runs them; the tests run the same scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// The lift doors get these levels as levelToUse; LiftLevel, the example's default, is one of
	/// them.
	/// </summary>
	public const int LiftLevel = 9;
	public static readonly int[] LiftLevels = { 3, 6, LiftLevel };

	/// <summary>
	/// Parents without keeping the world position, so at is a local offset from the parent. An
	/// object left active gets OnEnable on each later AddComponent; an inactive one only gets it
	/// when it is shown.
	/// </summary>
	public static GameObject Obj (string name, GameObject parent = null, Vector3 at = default(Vector3), bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = at;
		if (!active) go.SetActive (false);
		return go;
	}

	static Vector3 V (float x, float y, float z) { return new Vector3 (x, y, z); }

	public static Cinematic Cinematic () {
		// Every builder starts with Engine.Reset, so objects, tweens, PlayerPrefs and time from an
		// earlier scene are gone.
		Engine.Reset ();
		Cinematic c = Obj ("Cinematic").AddComponent<Cinematic> ();
		c.exterior = Obj ("Exterior", active: false);
		c.groundFloor = Obj ("GroundFloor", active: false);
		c.HUD = Obj ("HUD");
		c.hudScript = c.HUD.AddComponent<HudScript> ();
		c.hudScript.beginScreen = Obj ("BeginScreen", c.HUD, active: false).AddComponent<BeginScreen> ();
		c.cinematicCam = Obj ("CinematicCam", at: V (0, 3, -30));
		c.cinematicCam.transform.localEulerAngles = V (352, 0, 0);
		c.playerCam = Obj ("PlayerCam");
		GameObject player = Obj ("Player", at: V (0, 0, -20));
		c.playerMesh = Obj ("PlayerMesh", player);
		c.playerAgent = player.AddComponent<NavMeshAgent> ();
		c.playerAgent.speed = 2;
		c.playerAnimator = player.AddComponent<Animator> ();
		c.playerAnimator.enabled = false;
		c.playerController = player.AddComponent<Controller3DExample> ();
		c.playerTarget = Obj ("PlayerTarget", at: V (0, 0, -8));
		c.camTarget = Obj ("CamTarget", at: V (0, 2, -16));
		c.upTime = 8;
		c.camPath = Obj ("CamPath", active: false);
		c.glow = Obj ("Glow", active: false);
		c.spark = Obj ("Spark", active: false);
		c.motelName = Obj ("MotelName").AddComponent<Animator> ();
		c.fastTutorial = Obj ("FastTutorialPanel", active: false);
		c.howling = Obj ("Howling").AddComponent<AudioSource> ();
		c.sparkSound = Obj ("SparkSound").AddComponent<AudioSource> ();
		c.camFade = Obj ("ScreenFade").AddComponent<CameraFade> ();
		// An empty array rather than null, so a loop over the enemies does nothing.
		c.enemies = new EnemyTypes[0];
		return c;
	}

	// The camera switch with its own AudioSource; the camera and its two points hang under the player.
	static CameraSwitch CameraSwitch (GameObject player, Controller3DExample controller, GameObject cam) {
		GameObject go = Obj ("CameraSwitch");
		go.AddComponent<AudioSource> ();
		CameraSwitch s = go.AddComponent<CameraSwitch> ();
		s.playerCOntroller = controller;
		s.cam = cam.transform;
		// The third-person point starts at the camera's own local position and, through the
		// chained assignment below, with the same angles (20, 0, 0), so the camera sits exactly on
		// that point at the start.
		s.thirdPersonCam = Obj ("ThirdPersonPoint", player, cam.transform.localPosition).transform;
		s.thirdPersonCam.localEulerAngles = cam.transform.localEulerAngles = V (20, 0, 0);
		s.firstPersonCam = Obj ("FirstPersonPoint", player, V (0, 1.7f, 0.3f)).transform;
		s.firstPersonCam.localEulerAngles = V (5, 0, 0);
		return s;
	}

	public static CameraSwitch Camera () {
		Engine.Reset ();
		Obj ("SwitchCamButton").tag = "switchCam";
		GameObject player = Obj ("Player", at: V (2, 0, 2));
		// The camera is a child of the player at (0, 4, -6); because the stub adds parent
		// positions, the camera follows the player's moves.
		return CameraSwitch (player, player.AddComponent<Controller3DExample> (), Obj ("Camera", player, V (0, 4, -6)));
	}

	public static PlayerLiftController Lift (int level) {
		Engine.Reset ();
		// Set before any frame runs, so a script that reads the level in Start sees this value.
		Constants.Selected_Level = level;
		GameObject root = Obj ("PlayerRoot", at: V (0, 0, -6));
		GameObject player = Obj ("Player", root);
		player.tag = Constants.TANK3D_TAG_PLAYER;
		player.AddComponent<BoxCollider> ();
		PlayerLiftController p = player.AddComponent<PlayerLiftController> ();
		p.player = player;
		p.playerGrandParent = root;
		p.playerController = player.AddComponent<Controller3DExample> ();
		p.playerController.playerAnim = player.AddComponent<Animator> ();
		p.playerAgent = player.AddComponent<NavMeshAgent> ();
		p.playerRigidbody = player.AddComponent<Rigidbody> ();
		p.playerCam = Obj ("PlayerCam", root, V (0, 4, -6));
		p.liftCam = Obj ("LiftCam", active: false);
		p.camSwitch = CameraSwitch (player, p.playerController, p.playerCam);
		p.floorParent = Obj ("LiftFloors");
		p.liftDoor = Obj ("LiftDoors");
		// Each name in LiftFloors.Floors except the first gets one floor, one door and one carpet
		// at the same index, raised 4 units per index, so index 2 sits at y 8.
		string[] names = Enum.GetNames (typeof (LiftFloors.Floors)).Skip (1).ToArray ();
		p.floors = new GameObject[names.Length];
		p.floorsCollider = new Collider[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// A second object with the floor's name, under LiftFloors, holds the carpet on layer
			// 28; Program reads that layer back.
			Obj ("carpet", Obj (names[i], p.floorParent, V (0, 4 * i, 0))).layer = 28;
			GameObject floor = p.floors[i] = Obj (names[i], at: V (0, 4 * i, 0));
			FloorSwitch floorSwitch = floor.AddComponent<FloorSwitch> ();
			floorSwitch.mainFloor = Obj ("MainFloor", floor);
			floorSwitch.dummyFloor = Obj ("DummyFloor", floor, active: false);
			GameObject door = Obj (names[i], p.liftDoor, V (0, 4 * i, -1.5f));
			LiftController lift = door.AddComponent<LiftController> ();
			// The door's collider is both the lift's floor collider and the one Program hands to
			// Engine.Trigger; it starts disabled, and Engine.Trigger ignores disabled colliders.
			lift.floorCollider = p.floorsCollider[i] = door.AddComponent<BoxCollider> ();
			lift.floorCollider.enabled = false;
			// Every door shares the same array, so a change to LiftLevels shows on all of them.
			lift.levelToUse = LiftLevels;
			lift.liftLeftDoor = Obj ("LeftDoor", door);
			lift.liftRightDoor = Obj ("RightDoor", door);
			lift.openLiftDoor = door.AddComponent<AudioSource> ();
			// All doors share the one CameraSwitch that sits on the player.
			lift.camSwitch = p.camSwitch;
		}
		// The joystick and punch button start shown, while the firing, gun-switch, super-move and
		// forward buttons start hidden; Program prints which of these are shown at the end.
		p.buttonList = new[] { Obj ("Joystick"), Obj ("PunchButton") };
		p.firingJoystick = Obj ("FiringJoystick", active: false);
		p.superMoveButton = Obj ("SuperMoveButton", active: false);
		p.gunSwitchButton = Obj ("GunSwitchButton", active: false);
		p.FwdButton = Obj ("FwdButton", active: false);
		p.arrow = Obj ("Arrow");
		p.liftMoveSFX = Obj ("LiftMoveSFX").AddComponent<AudioSource> ();
		// Both floors are kept as enum names, as strings.
		p.currentFloor = LiftFloors.Floors.GroundFloor.ToString ();
		p.floorSelected = LiftFloors.Floors.SecondFloor.ToString ();
		return p;
	}

	public static GoToSleep Sleep (int level) {
		Engine.Reset ();
		Constants.Selected_Level = level;
		GameObject hud = Obj ("HUD");
		// The level-complete screen starts hidden until HudScript.lvlComplete shows it.
		hud.AddComponent<HudScript> ().levelCompleteScreen = Obj ("LevelComplete", hud, active: false);
		GameObject bedTrigger = Obj ("BedTrigger", at: V (3, 0, 3));
		bedTrigger.AddComponent<BoxCollider> ();
		GoToSleep sleep = bedTrigger.AddComponent<GoToSleep> ();
		sleep.bed = Obj ("Bed", at: V (4, 0.5f, 5));
		// The stand point is at the trigger's own position, (3, 0, 3).
		sleep.standPosition = Obj ("StandPoint", at: V (3, 0, 3));
		sleep.rotation = Obj ("BedSide", at: V (4, 1, 5));
		// The player starts away from the bed trigger, so the sleep job fires the trigger by hand
		// with Engine.Trigger.
		GameObject player = Obj ("Player", at: V (0, 1, 0));
		player.tag = Constants.TANK3D_TAG_PLAYER;
		player.AddComponent<BoxCollider> ();
		player.AddComponent<Animator> ();
		player.AddComponent<Controller3DExample> ();
		return sleep;
	}

	public static EnemyTypes[] Enemies () {
		Engine.Reset ();
		GameObject target = Obj ("EnemyEnter");
		// The tag and the collider let RunEnemies fire this object's trigger.
		target.tag = "enemyEnter";
		target.AddComponent<BoxCollider> ();
		// The target is at the origin, so the skeleton and mummy start sqrt(16 + 64) ≈ 8.94 units
		// from it and the vampire 14.
		EnemyTypes[] enemies = { Enemy ("Skeleton", target, V (-4, 0, -8)), Enemy ("Vampire", target, V (0, 0, -14)), Enemy ("Mummy", target, V (4, 0, -8)) };
		// One type flag per enemy, in the order Skeleton, Vampire, Mummy; only the vampire's bats
		// start shown.
		enemies[0].skeleton = enemies[1].vampire = enemies[2].mummy = true;
		enemies[1].bats.SetActive (true);
		return enemies;
	}

	/// <summary>
	/// The meshes, bats and shoes all start hidden as children of the enemy, so they are removed
	/// along with it when it is destroyed.
	/// </summary>
	static EnemyTypes Enemy (string name, GameObject target, Vector3 at) {
		GameObject go = Obj (name, at: at);
		go.AddComponent<BoxCollider> ();
		EnemyTypes e = go.AddComponent<EnemyTypes> ();
		e.mySelf = go;
		e.target = target;
		e.myAnimator = go.AddComponent<Animator> ();
		e.agent = go.AddComponent<NavMeshAgent> ();
		e.agent.speed = 2;
		e.skeletonMesh = Obj ("SkeletonMesh", go, active: false);
		e.vampireMesh = Obj ("VampireMesh", go, active: false);
		e.bats = Obj ("Bats", go, active: false);
		e.vampireLeftShoe = Obj ("LeftShoe", go, active: false);
		e.vampireRightShoe = Obj ("RightShoe", go, active: false);
		return e;
	}

	// The physics engine's part: an enemy within reach of its target enters the target's trigger.
	public static void RunEnemies (EnemyTypes[] enemies, float seconds) {
		// Runs seconds * 30 frames of 1/30 s, so 15 s gives 450. After each frame, every live
		// enemy within 1 unit of its target fires the target's trigger, and it does so again on
		// each frame it stays that close.
		for (int n = (int)(seconds * 30); n > 0; n--) {
			Engine.Run (1f / 30);
			foreach (EnemyTypes e in enemies.Where (e => e && Vector3.Distance (e.transform.position, e.target.transform.position) < 1))
				Engine.Trigger (e.target.GetComponent<Collider> (), e.GetComponent<Collider> ());
		}
	}

	// Menu and ground enemies with an Animator; each flag sets both EnemiesType flags, and each job reads its own.
	static List<GameObject> FlaggedEnemies (bool active, params bool[] flags) {
		// Object i is named Enemyi and gets flag i, so with the flags both jobs pass, Enemy0 and
		// Enemy2 are the true ones.
		return flags.Select ((flag, i) => {
			GameObject go = Obj ("Enemy" + i, active: active);
			go.AddComponent<Animator> ();
			EnemiesType type = go.AddComponent<EnemiesType> ();
			type.enemyComeOutOfGround = type.isSkeleton = flag;
			return go;
		}).ToList ();
	}

	public static EnemiesComeOut Ground () {
		Engine.Reset ();
		EnemiesComeOut comeOut = Obj ("EnemiesComeOut").AddComponent<EnemiesComeOut> ();
		// Built active, unlike the menu's enemies, which start hidden.
		comeOut.enemies = FlaggedEnemies (true, true, false, true, false);
		return comeOut;
	}

	// Returns the menu's enemies, which the script takes off its own list as it shows them.
	public static List<GameObject> Menu (int preference) {
		Engine.Reset ();
		// Written before the script is added, so the value is in place even for an OnEnable sent
		// by AddComponent.
		PlayerPrefs.SetInt (PreferenceManager.GamePlayFirstTwoLevels, preference);
		ShowRandomEnemiesInMenu menu = Obj ("MenuEnemies").AddComponent<ShowRandomEnemiesInMenu> ();
		// Any OnEnable sent by the AddComponent above runs before this list is set, while Start
		// runs on the first frame, after it.
		menu.enemies = FlaggedEnemies (false, true, false, true, false);
		return menu.enemies.ToList ();
	}

	public static KillBonusManager Spawn () {
		Engine.Reset ();
		KillBonusManager manager = Obj ("KillBonusManager").AddComponent<KillBonusManager> ();
		// The manager exists first, and each spawnable enemy is active, so its OnEnable is sent as
		// it is added, with the manager already in place.
		for (int i = 0; i < 3; i++) Obj ("SpawnEnemy" + i).AddComponent<SpawnAbleEnemies> ();
		return manager;
	}

	public static VampireCoffin[] Coffins () {
		Engine.Reset ();
		GameObject player = Obj ("Player", at: V (0, 0, 12));
		VampireComeOutFromCoffin crypt = Obj ("Crypt").AddComponent<VampireComeOutFromCoffin> ();
		// Three coffins 3 units apart on x, each with its target 2 units in front in z; the player
		// stands at (0, 0, 12).
		crypt.coffin = new VampireCoffin[3];
		for (int i = 0; i < crypt.coffin.Length; i++) {
			GameObject coffin = Obj ("Coffin" + i, at: V (3 * i, 0, 0));
			VampireCoffin c = crypt.coffin[i] = coffin.AddComponent<VampireCoffin> ();
			// The vampire is a child of its coffin, so it moves with the coffin until something
			// reparents it; Program prints its parent at the end.
			c.Vampire = Obj ("Vampire" + i, coffin);
			c.vampireAnimator = c.Vampire.AddComponent<Animator> ();
			c.target = Obj ("Target" + i, at: V (3 * i, 0, 2));
			c.coffinDoor = Obj ("Lid" + i, coffin);
			c.batsParticle = Obj ("Bats" + i, coffin, active: false);
			c.vampireHealthBar = Obj ("HealthBar" + i, c.Vampire, active: false);
			c.vampireSight = Obj ("Sight" + i, c.Vampire, active: false);
			c.vampireAi = c.Vampire.AddComponent<AIController> ();
			// With the AI disabled, its Update does not run until something enables it.
			c.vampireAi.enabled = false;
			c.vampireAi.agent = c.Vampire.AddComponent<NavMeshAgent> ();
			c.vampireAi.agent.speed = 1;
			// Every vampire's AI chases the same player.
			c.vampireAi.target = player;
		}
		return crypt.coffin;
	}
}
