// The host's part that Unity plays: builds a job's scene (Scenes), plays the player's part (button
// presses call the public handlers, walking into a trigger is Engine.Trigger), runs the frame loop
// and prints the engine's trace and the final state.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	/// <summary>
	/// The job names that Main's switch accepts, printed in the usage message when the first
	/// argument matches none of them.
	/// </summary>
	const string Jobs = "cinematic camera lift sleep enemies ground menu spawn coffins";

	/// <summary>
	/// Runs the handler at once, outside the frame loop, then advances the engine runSeconds of
	/// real time, so whatever the handler starts gets that long to play out before the next press.
	/// </summary>
	static void Press (string button, Action handler, float runSeconds) {
		Console.WriteLine ("-- player: " + button);
		handler ();
		Engine.Run (runSeconds);
	}

	static void State (string what, object value) {
		Console.WriteLine ("== " + what + ": " + value);
	}

	/// <summary>
	/// Returns 0 after a job has run, or 1 with the usage text for a missing or unknown job; the
	/// optional second argument overrides the level only for lift and sleep, and int.Parse throws
	/// if it is not a whole number.
	/// </summary>
	static int Main (string[] args) {
		string job = args.Length > 0 ? args[0] : "";
		int level = args.Length > 1 ? int.Parse (args[1]) : -1;
		switch (job) {
		case "cinematic":
			Cinematic c = Scenes.Cinematic ();
			Engine.Run (16);
			Press ("PlayTutorialFast", c.PlayTutorialFast, 16);
			State ("HUD, begin screen shown", c.HUD.activeSelf + ", " + c.hudScript.beginScreen.gameObject.activeSelf);
			State ("player camera, cinematic camera", c.playerCam.activeSelf + ", " + c.cinematicCam.activeSelf);
			State ("fade colour", c.camFade.currentColor);
			State ("cinematic object shown", c.gameObject.activeSelf);
			State ("time scale", Time.timeScale);
			return 0;
		case "camera":
			CameraSwitch s = Scenes.Camera ();
			Engine.Run (0.1f);
			// The lambda reads s each time it is called, so every call prints the camera's state
			// as it stands after the press before it.
			Action show = () => State ("camera at, angles, joystick jammed", s.cam.position + ", " + s.cam.localEulerAngles + ", " + s.playerCOntroller.JamJoystick);
			Press ("SwitchCamera", s.SwitchCamera, 6.5f);
			show ();
			Press ("BackButtonTray", s.BackButtonTray, 3.5f);
			show ();
			Press ("ShowStickManDance", s.ShowStickManDance, 7.5f);
			show ();
			Press ("SwitchCamera", s.SwitchCamera, 6.5f);
			Press ("DelayInCameraSwitch", s.DelayInCameraSwitch, 3.5f);
			show ();
			Press ("SwitchCamera", s.SwitchCamera, 2);
			Press ("StopTween", s.StopTween, 2);
			show ();
			Press ("ReleasePlayer", s.ReleasePlayer, 0.1f);
			Press ("ChangeClothSFX", s.ChangeClothSFX, 0.1f);
			show ();
			return 0;
		case "lift":
			// A negative level, the default when no second argument is given, falls back to
			// Scenes.LiftLevel (9).
			PlayerLiftController p = Scenes.Lift (level < 0 ? Scenes.LiftLevel : level);
			Engine.Run (0.1f);
			Console.WriteLine ("-- player walks into the GroundFloor lift door");
			// floorsCollider[0] is the first door Scenes.Lift builds, the one Program treats as
			// GroundFloor. Engine.Trigger ignores the call while that collider is disabled, as
			// Scenes.Lift leaves it, so the entry only counts if the scene's scripts have switched
			// it on during the first 0.1 s.
			Engine.Trigger (p.floorsCollider[0], p.GetComponent<Collider> ());
			Engine.Run (8);
			// The forward button is pressed only if the scripts have shown it; otherwise the same
			// 20 seconds run untouched, so both paths end at the same time.
			if (p.FwdButton.activeSelf) Press ("MoveLiftFast", p.MoveLiftFast, 20);
			else Engine.Run (20);
			// The null-conditional and ?? print "nothing" when the player's root has been left
			// without a parent.
			State ("player at", p.transform.position + " under " + (p.playerGrandParent.transform.parent?.name ?? "nothing"));
			// Prints empty when currenFloorGameObject is null; otherwise it reads the layer of its
			// child named carpet, which Scenes.Lift puts on layer 28 under each floor in
			// LiftFloors.
			State ("carpet layer", p.currenFloorGameObject?.transform.FindChild ("carpet").gameObject.layer);
			State ("controls on", p.playerController.controlsEnabled);
			State ("floors shown", string.Join (" ", p.floors.Where (f => f.activeSelf).Select (f => f.name)));
			State ("buttons shown", string.Join (" ", new[] { p.firingJoystick, p.gunSwitchButton, p.superMoveButton }.Concat (p.buttonList).Where (b => b.activeSelf).Select (b => b.name)));
			return 0;
		case "sleep":
			GoToSleep sleep = Scenes.Sleep (level < 0 ? Constants.goToSleepLevel : level);
			// Scenes.Sleep tags only its player with this tag, so the search finds that object.
			GameObject player = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER);
			Engine.Run (0.1f);
			Console.WriteLine ("-- player walks into the bed trigger");
			Engine.Trigger (sleep.GetComponent<Collider> (), player.GetComponent<Collider> ());
			Engine.Run (4);
			State ("bed trigger collider on", sleep.GetComponent<Collider> ().enabled);
			State ("player at, angles", player.transform.position + ", " + player.transform.localEulerAngles);
			State ("level complete shown", UnityEngine.Object.FindObjectOfType<HudScript> ().levelCompleteScreen.activeSelf);
			return 0;
		case "enemies":
			EnemyTypes[] enemies = Scenes.Enemies ();
			Scenes.RunEnemies (enemies, 15);
			// Each enemy converts to bool through UnityEngine.Object, so destroyed enemies are not
			// counted.
			State ("enemies left", enemies.Count (e => e));
			return 0;
		case "ground":
			EnemiesComeOut comeOut = Scenes.Ground ();
			Engine.Run (0.1f);
			// enemies[1] is Enemy1, the one that Scenes.Ground builds with its flag false.
			Press ("ComeOutFromCoffin(" + comeOut.enemies[1].name + ")", () => comeOut.ComeOutFromCoffin (comeOut.enemies[1]), 0.1f);
			// Animator.triggers keeps every trigger set on that enemy, in order, so this shows
			// which enemies the call reached and with what.
			foreach (GameObject e in comeOut.enemies)
				State (e.name + " triggers", string.Join (" ", e.GetComponent<Animator> ().triggers));
			return 0;
		case "menu":
			// The copy is taken before any frame runs, so it keeps every enemy even after the
			// script takes some off its own list.
			var shown = Scenes.Menu (1);
			Engine.Run (10);
			State ("shown", string.Join (" ", shown.Where (e => e.activeSelf).Select (e => e.name)));
			return 0;
		case "spawn":
			KillBonusManager manager = Scenes.Spawn ();
			// Switching an active object off and on sends OnEnable to its components again, and
			// the manager's list is printed to show the effect.
			Press ("SpawnEnemy1 switched off and on", () => { manager.enemies[1].SetActive (false); manager.enemies[1].SetActive (true); }, 0.1f);
			State ("kill-bonus enemies", string.Join (" ", manager.enemies.Select (e => e.name)));
			return 0;
		case "coffins":
			VampireCoffin[] coffins = Scenes.Coffins ();
			Engine.Run (1);
			// Lid z angles come back in 0-360 from the stub's localEulerAngles and are printed to
			// one decimal after the first second, then again after 16 more.
			State ("lids opening", string.Join (" ", coffins.Select (c => c.coffinDoor.transform.localEulerAngles.z.ToString ("0.0"))));
			Engine.Run (16);
			foreach (VampireCoffin coffin in coffins)
				State (coffin.Vampire.name + " at, parent, AI on, lid", coffin.Vampire.transform.position + ", " + (coffin.Vampire.transform.parent?.name ?? "no parent") + ", " + coffin.vampireAi.enabled + ", " + coffin.coffinDoor.transform.localEulerAngles.z);
			return 0;
		}
		Console.Error.WriteLine ("usage: dotnet run --project example -- JOB [LEVEL]\njobs: " + Jobs);
		return 1;
	}
}
