/*
 * These xUnit tests build the example scene, drive it through Run as the program does, and check
 * the shared Constants and object state. Constants and the engine's object list are static, so the
 * tests run one at a time. xUnit makes a new instance for each test, and Dispose puts back the
 * settings that the tests change. Start sets the level before building and runs one frame, so
 * every behaviour's Start has run before any command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test runs on the scene that example/ builds, driven as the program drives it.
public class GameTests : IDisposable {
	Scene scene;

	Scene Start (int level = 1) {
		Constants.LevelSelected = level;
		scene = new Scene ();
		scene.Frame ();
		return scene;
	}

	/// <summary>
	/// The enemy's Animation keeps its default length of 1 s, so this is true only within a second
	/// after the clip began.
	/// </summary>
	bool Playing (string clip) => scene.enemy.GetComponent<Animation> ().IsPlaying (clip);

	bool PlaneStands => scene.enemy.transform.FindChild ("Plane") != null;

	/// <summary>
	/// SelfDead, targetKills and timeRemaining are not reset here.
	/// </summary>
	public void Dispose () {
		Constants.LevelSelected = 1;
		Constants.fireEnabled = true;
		Constants.senstivity = 0.5f;
		Constants.zoom = Constants.gamepause = Constants.gamecomplete = Constants.gameover = false;
	}

	[Fact]
	public void LevelSetsItsTargetAndTime () {
		// Set first so the test can check that starting a level clears it.
		Constants.SelfDead = true;
		var s = Start (3);
		Assert.Equal (new[] { 2 }, Enumerable.Range (0, s.Levels.Length).Where (i => s.Levels[i].activeSelf));
		Assert.Equal (8, Constants.targetKills);
		Assert.Equal (71, Constants.timeRemaining);
		Assert.False (Constants.SelfDead);
		Assert.Throws<IndexOutOfRangeException> (() => s.level.CreateLevel (0));
		s.level.SetTarget (12);
		s.level.setTime (12);
		Assert.Equal (12, Constants.targetKills);
		Assert.Equal (12, Constants.timeRemaining);
	}

	[Fact]
	public void BodyShotKillsAndThePlaneGoesAfterThreeSeconds () {
		var s = Start ();
		s.Run ("fire");
		// The first shot disables only the last bullet image, index 14.
		Assert.Equal (new[] { 14 }, Enumerable.Range (0, s.rifle.bullets.Length).Where (i => !s.rifle.bullets[i].enabled));
		Assert.True (Playing ("Death"));
		// A z of 9.8 is the body's front face, 10 − 0.4/2, checked to three decimals.
		Assert.Equal (9.8, GameObject.Find ("Blood(Clone)").transform.position.z, 3);
		s.Run ("wait 2.9");
		Assert.True (PlaneStands);
		s.Run ("wait 0.1");
		Assert.False (PlaneStands);
	}

	[Fact]
	public void HeadShotPlaysTheHeadDeath () {
		var s = Start ();
		// Seen from the origin, the head at z 9.8 lies between about 4.1° and 6.4° above level, so
		// only that much upward pitch meets it.
		s.Run ("drag 0 10");
		s.Run ("wait 2");
		s.Run ("fire");
		Assert.True (Playing ("HeadShot"));
	}

	[Fact]
	public void FireWithAnInactiveGunChangesNothing () {
		var s = Start ();
		s.sniper.fire (s.sniper.gameObject);
		s.Frame ();
		Assert.All (s.sniper.bullets, b => Assert.True (b.enabled));
		Assert.False (Playing ("Death"));
	}

	[Fact]
	public void FifteenthShotReloadsUnzoomedAndFiringWaitsThreeSeconds () {
		var s = Start ();
		s.Run ("zoom");
		for (int i = 0; i < 15; i++)
			s.Run ("fire");
		Assert.All (s.rifle.bullets, b => Assert.True (b.enabled));
		Assert.Equal (50, s.view.fieldOfView);
		Assert.False (s.zoom.zoomedImage.activeSelf);
		s.Run ("fire");
		Assert.All (s.rifle.bullets, b => Assert.True (b.enabled));
		s.Run ("wait 3");
		s.Run ("fire");
		Assert.False (s.rifle.bullets[14].enabled);
	}

	[Fact]
	public void CrosshairIsRedOnTheEnemyAndBlackOnTheWall () {
		var s = Start ();
		s.Run ("fire");
		// The implicit conversion turns the Color32 into floats by dividing by 255, and the
		// structs are then compared field by field.
		Assert.Equal<Color> (new Color32 (231, 4, 4, 255), s.crossHair.color);
		// The turn is expected to take the aim off the 0.8-wide body, so the ray ends on the wall.
		s.Run ("drag 10 0");
		s.Run ("wait 2");
		Assert.Equal<Color> (new Color32 (0, 0, 0, 255), s.crossHair.color);
	}

	[Fact]
	public void DragTurnsTheViewAndPitchStopsAtFifty () {
		var s = Start ();
		s.Run ("drag 20 0");
		s.Run ("wait 2");
		Assert.Equal (10, s.view.transform.localEulerAngles.y, 2);
		// Pitch reads back between 0 and 360, so 310 is −50, the upward limit, because +x looks
		// down.
		s.Run ("drag 0 1000");
		s.Run ("wait 3");
		Assert.Equal (310, s.view.transform.localEulerAngles.x, 2);
		// No Start call here, so the first frame of Run runs each Start. A pitch reading of 350 to
		// 360 means the pitch stays between −10° and 0° over those 15 frames.
		s = new Scene ();
		s.view.transform.localEulerAngles = new Vector3 (-10, 30, 0);
		s.Run ("wait 0.3");
		Assert.InRange (s.view.transform.localEulerAngles.x, 350, 360);
		Assert.InRange (s.view.transform.localEulerAngles.y, 0, 30);
	}

	[Fact]
	public void NoTurningWhilePausedCompleteOrOver () {
		foreach (var set in new Action<bool>[] { v => Constants.gamepause = v, v => Constants.gamecomplete = v, v => Constants.gameover = v }) {
			var s = Start ();
			set (true);
			s.Run ("drag 20 0");
			s.Run ("wait 1");
			set (false);
			Assert.Equal (0, s.view.transform.localEulerAngles.y);
		}
	}

	[Fact]
	public void PlayerInTheZoneAlertsTheEnemyUntilItDies () {
		var s = Start ();
		s.Run ("enter");
		Assert.True (Playing ("Alert"));
		s.Run ("leave");
		Assert.True (Playing ("Idle"));
		// This sends the zone's own collider instead of the player's, and the enemy is expected to
		// stay idle.
		Engine.Send (s.zone, "OnTriggerEnter", s.zone.GetComponent<Collider> ());
		Assert.True (Playing ("Idle"));
		// After the kill, the dead flag in animationPlay makes the alert do nothing, so Death
		// keeps playing.
		s.Run ("fire");
		s.Run ("enter");
		Assert.True (Playing ("Death"));
	}

	[Fact]
	public void GunButtonsSwitchTheGunThatFires () {
		var s = Start ();
		s.Run ("sniper");
		Assert.True (s.sniper.gameObject.activeSelf && !s.rifle.gameObject.activeSelf);
		s.Run ("fire");
		Assert.False (s.sniper.bullets[14].enabled);
		Assert.True (s.rifle.bullets[14].enabled);
		s.Run ("rifle");
		Assert.True (s.rifle.gameObject.activeSelf && !s.sniper.gameObject.activeSelf);
	}

	[Fact]
	public void ZoomTogglesTheScope () {
		var s = Start ();
		s.Run ("zoom");
		Assert.Equal ((4f, 0.3f, true, true), (s.view.fieldOfView, Constants.senstivity, s.zoom.zoomedImage.activeSelf, Constants.zoom));
		s.Run ("zoom");
		Assert.Equal ((50f, 0.5f, false, false), (s.view.fieldOfView, Constants.senstivity, s.zoom.zoomedImage.activeSelf, Constants.zoom));
	}
}
