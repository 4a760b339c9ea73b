// One test a job, through the same scenes that the example runs, then the rules those jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CinematicTests {
	[Fact]
	public void OpeningEndsOnTheHudAndUndoesFastForward () {
		// Sixteen seconds pass first, so PlayTutorialFast is called partway through the opening,
		// and the doubled time scale is checked before anything else runs.
		Cinematic c = Scenes.Cinematic ();
		Engine.Run (16);
		c.PlayTutorialFast ();
		Assert.Equal (2f, Time.timeScale);
		Engine.Run (16);
		// The next sixteen seconds, run at double speed, must finish the opening. The last time
		// scale check shows the fast-forward is undone rather than carried into play.
		Assert.True (c.HUD.activeSelf && c.hudScript.beginScreen.gameObject.activeSelf);
		Assert.True (c.playerCam.activeSelf && c.playerMesh.activeSelf);
		Assert.False (c.cinematicCam.activeSelf || c.gameObject.activeSelf);
		Assert.Equal (Color.clear, c.camFade.currentColor);
		Assert.Equal (1f, Time.timeScale);
	}
}

public class CameraTests {
	/// <summary>
	/// Position is compared within 0.01 units because a tween can stop just short, while local
	/// Euler angles must match exactly.
	/// </summary>
	static void AssertAt (Transform cam, Transform point) {
		Assert.True (Vector3.Distance (cam.position, point.position) < 0.01f);
		Assert.Equal (point.localEulerAngles, cam.localEulerAngles);
	}

	[Fact]
	public void SwitchesViewsAndReleasesThePlayer () {
		CameraSwitch s = Scenes.Camera ();
		Engine.Run (0.1f);
		// The 0.1 seconds before SwitchCamera let the scene start. The 6.1 seconds after it give
		// the tween time to reach the first person point while the joystick stays jammed.
		s.SwitchCamera ();
		Engine.Run (6.1f);
		AssertAt (s.cam, s.firstPersonCam);
		Assert.True (s.playerCOntroller.JamJoystick);
		// DelayInCameraSwitch must leave the camera still for at least 0.3 seconds. Only after
		// another 3.2 seconds does it reach third person, and the joystick stays jammed until
		// ReleasePlayer.
		s.DelayInCameraSwitch ();
		Engine.Run (0.3f);
		AssertAt (s.cam, s.firstPersonCam);
		Engine.Run (3.2f);
		AssertAt (s.cam, s.thirdPersonCam);
		Assert.True (s.playerCOntroller.JamJoystick);
		s.ReleasePlayer ();
		s.ChangeClothSFX ();
		Assert.False (s.playerCOntroller.JamJoystick);
		Assert.True (s.changeClothSound.isPlaying);
	}

	[Fact]
	public void StopTweenLeavesTheCameraPartWay () {
		CameraSwitch s = Scenes.Camera ();
		Engine.Run (0.1f);
		s.SwitchCamera ();
		Engine.Run (2);
		// StopTween is called two seconds into the first person tween. The camera must then stay
		// exactly where it stopped for five seconds, more than one unit short of the target.
		s.StopTween ();
		Vector3 stopped = s.cam.position;
		Engine.Run (5);
		Assert.Equal (stopped, s.cam.position);
		Assert.True (Vector3.Distance (stopped, s.firstPersonCam.position) > 1);
	}
}

public class LiftTests {
	/// <summary>
	/// Triggers the first floor collider with the player's own collider, waits 8 seconds, then
	/// calls MoveLiftFast and allows 20 seconds. The two ride tests therefore differ only in the
	/// level the scene is built with.
	/// </summary>
	static PlayerLiftController Ride (int level) {
		PlayerLiftController p = Scenes.Lift (level);
		Engine.Run (0.1f);
		Engine.Trigger (p.floorsCollider[0], p.GetComponent<Collider> ());
		Engine.Run (8);
		p.MoveLiftFast ();
		Engine.Run (20);
		return p;
	}

	[Fact]
	public void RideCarriesThePlayerToTheSelectedFloor () {
		PlayerLiftController p = Ride (Scenes.LiftLevel);
		// At Scenes.LiftLevel the player must end at height 8, to three decimal places, near the
		// chosen floor and unparented. Controls must be back on, and only the SecondFloor entry in
		// floors may stay active.
		Assert.Equal (8f, p.transform.position.y, 3);
		Assert.True (Vector3.Distance (p.transform.position, p.currenFloorGameObject.transform.position) < 1);
		Assert.Null (p.playerGrandParent.transform.parent);
		Assert.True (p.playerController.controlsEnabled && p.playerController.enabled && p.playerAgent.enabled);
		Assert.InRange (p.liftDoor.transform.FindChild ("SecondFloor").FindChild ("LeftDoor").localScale.x, 1f, 1.03f);
		Assert.Equal (28, p.currenFloorGameObject.transform.FindChild ("carpet").gameObject.layer);
		Assert.Equal (new[] { "SecondFloor" }, p.floors.Where (f => f.activeSelf).Select (f => f.name));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void LevelNotListedLeavesEverythingAsItWas () {
		// With level LiftLevels[0] + 1, the same ride must leave the player at (0, 0, -6) with
		// controls on, the joystick free and no current floor.
		PlayerLiftController p = Ride (Scenes.LiftLevels[0] + 1);
		Assert.Equal (new Vector3 (0, 0, -6), p.transform.position);
		Assert.True (p.playerController.controlsEnabled);
		Assert.False (p.playerController.JamJoystick);
		Assert.Null (p.currenFloorGameObject);
	}

	[Theory]
	[InlineData (Constants.superMoveTutorial, false, false, false)]
	[InlineData (8, true, false, true)]
	[InlineData (9, true, true, true)]
	public void ButtonsShowByLevel (int level, bool firing, bool gun, bool superMove) {
		PlayerLiftController p = Scenes.Lift (level);
		// Only these three buttons depend on the level, while every entry in buttonList shows
		// whenever ButtonsStatus(true) is called. ButtonsStatus(false) must hide both groups.
		GameObject[] gated = { p.firingJoystick, p.gunSwitchButton, p.superMoveButton };
		p.ButtonsStatus (true);
		Assert.True (p.buttonList.All (b => b.activeSelf));
		Assert.Equal (new[] { firing, gun, superMove }, gated.Select (b => b.activeSelf));
		p.ButtonsStatus (false);
		Assert.DoesNotContain (gated.Concat (p.buttonList), b => b.activeSelf);
	}
}

public class SleepTests {
	static GameObject Player () { return GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER); }

	/// <summary>
	/// Builds a sleep scene for the level and picks either the tagged player's collider or a box
	/// collider on a new Crate object. It fires the trigger after 0.1 seconds and reports whether
	/// the level complete screen is on four seconds later.
	/// </summary>
	static bool LevelCompleteAfterEntering (int level, bool player) {
		GoToSleep sleep = Scenes.Sleep (level);
		Collider other = player ? Player ().GetComponent<Collider> () : Scenes.Obj ("Crate").AddComponent<BoxCollider> ();
		Engine.Run (0.1f);
		Engine.Trigger (sleep.GetComponent<Collider> (), other);
		Engine.Run (4);
		return Object.FindObjectOfType<HudScript> ().levelCompleteScreen.activeSelf;
	}

	[Fact]
	public void PlayerGoesToBedAndTheLevelEnds () {
		Assert.True (LevelCompleteAfterEntering (Constants.goToSleepLevel, true));
		// The player must be placed at (3, 1, 3), with goToBed as its only animator trigger and
		// controls disabled.
		Assert.Equal (new Vector3 (3, 1, 3), Player ().transform.position);
		Assert.Equal (new[] { "goToBed" }, Player ().GetComponent<Animator> ().triggers);
		Assert.False (Player ().GetComponent<Controller3DExample> ().controlsEnabled);
	}

	[Fact]
	public void AnotherLevelOrAnotherObjectDoesNothing () {
		// Each call builds a new scene, so Player() after a call finds that scene's player. A
		// wrong level must leave controls on, and a crate at the right level must leave the
		// animator untouched.
		Assert.False (LevelCompleteAfterEntering (Constants.goToSleepLevel + 1, true));
		Assert.True (Player ().GetComponent<Controller3DExample> ().controlsEnabled);
		Assert.False (LevelCompleteAfterEntering (Constants.goToSleepLevel, false));
		Assert.Empty (Player ().GetComponent<Animator> ().triggers);
	}
}

public class EnemyTests {
	[Fact]
	public void EnemiesComeForTheDoorAndVanishThere () {
		EnemyTypes[] e = Scenes.Enemies ();
		// After two seconds, each enemy holds exactly one trigger: the skeleton shows but has no
		// path yet, the vampire travels as bats and the mummy heads for its target.
		Scenes.RunEnemies (e, 2);
		Assert.Equal (new[] { "skeletonComeOut", "vampireWalk", "mummyWalk" }, e.Select (x => x.myAnimator.triggers.Single ()));
		Assert.True (e[0].skeletonMesh.activeSelf);
		Assert.False (e[0].agent.hasPath);
		Assert.Equal (e[2].target.transform.position, e[2].agent.destination);
		Assert.True (e[1].bats.activeSelf && !e[1].vampireMesh.activeSelf);
		// By 7.2 seconds the skeleton has a path and the vampire is whole again. Destroyed Unity
		// objects test false, so the final check needs every enemy gone three seconds later.
		Scenes.RunEnemies (e, 5.2f);
		Assert.True (e[0].agent.hasPath);
		Assert.True (e[1] && e[1].vampireMesh.activeSelf && e[1].vampireLeftShoe.activeSelf && !e[1].bats.activeSelf);
		Scenes.RunEnemies (e, 3);
		Assert.DoesNotContain (e, x => x);
	}

	[Fact]
	public void TriggerWithAnotherTagLeavesTheEnemy () {
		EnemyTypes skeleton = Scenes.Enemies ()[0];
		// A Door collider touching the skeleton must not remove it.
		Engine.Trigger (Scenes.Obj ("Door").AddComponent<BoxCollider> (), skeleton.GetComponent<Collider> ());
		Assert.True (skeleton);
	}
}

public class GroundTests {
	[Fact]
	public void FlaggedEnemiesRiseAndOthersDoNot () {
		EnemiesComeOut c = Scenes.Ground ();
		Engine.Run (0.1f);
		c.ComeOutFromCoffin (c.enemies[1]);
		// Triggers are joined with commas, one string per enemy. Only the enemy passed to
		// ComeOutFromCoffin gets the coffin trigger, two others rise from the ground, and the
		// fourth gets nothing.
		Assert.Equal (new[] { "comeOutOfGround", "vampireComeOutFromCoffin", "comeOutOfGround", "" },
			c.enemies.Select (e => string.Join (",", e.GetComponent<Animator> ().triggers)));
	}
}

public class MenuTests {
	[Fact]
	public void EveryEnemyAppearsWithItsSkeletonFloat () {
		List<GameObject> enemies = Scenes.Menu (1);
		// No enemy may show by 0.8 seconds, but all must show nine seconds later.
		// GetValueOrDefault reads an unset isSkeleton as 0, so non-skeletons pass whether the
		// float was set to 0 or never set.
		Engine.Run (0.8f);
		Assert.DoesNotContain (enemies, e => e.activeSelf);
		Engine.Run (9);
		Assert.All (enemies, e => Assert.True (e.activeSelf));
		Assert.All (enemies, e => Assert.Equal (e.GetComponent<EnemiesType> ().isSkeleton ? 1f : 0f, e.GetComponent<Animator> ().floats.GetValueOrDefault ("isSkeleton")));
	}

	[Fact]
	public void NoneAppearsUnlessThePreferenceIsOne () {
		List<GameObject> enemies = Scenes.Menu (0);
		Engine.Run (10);
		Assert.DoesNotContain (enemies, e => e.activeSelf);
	}
}

public class SpawnTests {
	[Fact]
	public void EnemiesRegisterEachTimeTheyAreEnabled () {
		KillBonusManager manager = Scenes.Spawn ();
		// Disabling and re-enabling the second enemy registers it again. The list therefore holds
		// four entries, with SpawnEnemy1 appearing twice.
		manager.enemies[1].SetActive (false);
		manager.enemies[1].SetActive (true);
		Assert.Equal (new[] { "SpawnEnemy0", "SpawnEnemy1", "SpawnEnemy2", "SpawnEnemy1" }, manager.enemies.Select (e => e.name));
	}
}

public class CoffinTests {
	[Fact]
	public void VampiresLeaveTheirCoffinsAndTheAiTakesOver () {
		VampireCoffin[] coffins = Scenes.Coffins ();
		// Steps in thirtieths of a second, up to 600 steps or twenty seconds, until every vampire
		// AI is enabled. One extra step follows so the AI's first update sets its destination
		// before the checks.
		for (int n = 0; n < 600 && !coffins.All (c => c.vampireAi.enabled); n++) Engine.Run (1f / 30);
		Engine.Run (1f / 30);
		foreach (VampireCoffin c in coffins) {
			Assert.True (Vector3.Distance (c.Vampire.transform.position, c.target.transform.position) < 1);
			Assert.Null (c.Vampire.transform.parent);
			Assert.Equal (c.vampireAi.target.transform.position, c.vampireAi.agent.destination);
			Assert.Equal (new[] { "vampireComeOutFromCoffin", "vampireWalk" }, c.vampireAnimator.triggers);
			Assert.True (c.batsParticle.activeSelf && c.vampireHealthBar.activeSelf && c.vampireSight.activeSelf);
			// The coffin door must sit within one degree of the coffin's angle.
			Assert.InRange (c.coffinDoor.transform.localEulerAngles.z, c.angle - 1, c.angle + 1);
		}
	}
}
