/*
 * Drives the game the way the console host does, by passing input lines to Program.Play, but with
 * realTime off so frames run back to back without sleeping. Results are read from Program.Status
 * strings, from objects found by names such as "Floor 6 5", and from the scripts' public fields.
 * Tests shorten the game's timings through those fields before running frames. Behaviour timed by
 * the wall clock is awaited with Until. xUnit builds a new instance for each test, so the
 * constructor registers the scenes and clears hasQuit before every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The example's scenes, frames run by the stand-in, the gamepads fed as the example feeds them.
// The engine is one static state: the tests of this class run one at a time.
public class GameTests {

	public GameTests () {
		Scenes.Register ();
		Application.hasQuit = false;
	}

	static void Load (string scene) {
		// LoadScene only marks the scene as pending, so a frame must run to build it; the Play
		// call then runs one more frame with the axes cleared.
		SceneManager.LoadScene (scene);
		Engine.Frame ();
		Play ("1");
	}

	static void Play (string line) {
		Program.Play (line, false);
	}

	static T Find<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static GameObject Minion (int i) {
		return GameObject.FindGameObjectsWithTag ("Minion") [i];
	}

	static string Sprite (GameObject pawn) {
		// The sprite lives on the pawn's sprite manager object, not on the pawn itself, so this
		// reads it through Movements.minionSpritesManager.
		return pawn.GetComponent<Movements> ().minionSpritesManager.GetComponent<SpriteRenderer> ().sprite.name;
	}

	// Runs frames in real time until done, for what the scripts time by the clock
	static bool Until (Func<bool> done, double seconds) {
		DateTime end = DateTime.Now.AddSeconds (seconds);
		// Sleeping a millisecond per frame lets clock-timed scripts advance; done is checked once
		// more after the loop, so a timeout returns false and the assert fails.
		while (!done () && DateTime.Now < end) {
			Engine.Frame ();
			Thread.Sleep (1);
		}
		return done ();
	}

	// The focused minion: right to the junction, down the corridor, left onto the altar
	static void WalkToAltar () {
		// Play clears the axes first, so the stick is held for one frame only; the longer runs
		// after it let the minion finish each leg.
		Play ("1 Joy1X=1");
		Play ("200");
		Play ("1 Joy1Y=-1");
		Play ("200");
		Play ("1 Joy1X=-1");
		Play ("150");
	}

	[Fact]
	public void MenuNeedsTwoPadsToPlay () {
		Load ("MainMenu");
		// With one pad, clicking Play must leave the button non-interactable, so Program.Play
		// skips the click and the menu stays.
		Play ("1 pads=1");
		Play ("1 click=Play");
		Assert.False (Find<Button> ("Play").interactable);
		Play ("1 pads=2");
		Play ("1 click=Play");
		Assert.Equal ("Main monster (8, 4) minion (1, 5) minion (2, 5) minion (3, 5)", Program.Status ());
		Load ("MainMenu");
		Play ("1 click=Quit");
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void MainBuildsTheMapAndStartsTheSpawner () {
		Load ("Main");
		string[] lines = File.ReadAllLines ("world.map");
		string[] names = { "Wall", "Floor", "Intersection", "PassageZiggurat", "CentreZiggurat", "UnvisibleWallZiggurat", "UnvisibleWallSpawn", "UnvisibleFloorSpawn", "SpawnMonster" };
		for (int y = 0; y < lines.Length; y++) {
			for (int x = 0; x < lines [y].Length; x++) {
				// Each map character picks its name by position in "wfderzopm": a 'd' in column 8
				// of row 5 must give an object named "Intersection 8 5" at (8, 5).
				Vector3 at = GameObject.Find (names ["wfderzopm".IndexOf (lines [y] [x])] + " " + x + " " + y).transform.position;
				Assert.Equal ((x, y), ((int)at.x, (int)at.y));
			}
		}
		// Only the cells f, d, e, p and m carry the Floor tag.
		Assert.Equal (lines.Sum (l => l.Count (c => "fdepm".Contains (c))), GameObject.FindGameObjectsWithTag ("Floor").Length);
		Assert.True (Find<PowerUpSpawner> ("Referee").isReady);
	}

	[Fact]
	public void PowerUpsGiveSpeedOrAMinion () {
		Load ("Main");
		PowerUpSpawner spawner = Find<PowerUpSpawner> ("Referee");
		spawner.prefabPowerUp.GetComponent<PowerUp> ().timeBonusSpeed = 0.5f;
		// A zero period spawns a power-up on the next frame; 1000 then keeps a second one from
		// appearing.
		spawner.spawnPowerEverySeconds = 0;
		Play ("1");
		spawner.spawnPowerEverySeconds = 1000;
		Transform powerUp = GameObject.Find ("PowerUp").transform;
		Assert.Contains (GameObject.FindGameObjectsWithTag ("Floor"), f => f.transform.position.x == powerUp.position.x && f.transform.position.y == powerUp.position.y);
		// Moved onto the monster's start cell (8, 4), so it is taken within two frames.
		powerUp.position = new Vector3 (8, 4, -1);
		Play ("2");
		Movements monster = Find<Movements> ("Monster");
		Assert.Equal (4f, monster.speed);
		Play ("30");
		Assert.Equal (1f, monster.speed);

		spawner.spawnPowerEverySeconds = 0;
		Play ("1");
		spawner.spawnPowerEverySeconds = 1000;
		GameObject.Find ("PowerUp").transform.position = new Vector3 (4, 5, -1);
		Play ("1 Joy1X=1");
		Play ("200");
		GameObject newMinion = Minion (3);
		// Three presses move the focus from minion 0 to the new fourth minion.
		Play ("1 J2-RB");
		Play ("1 J2-RB");
		Play ("1 J2-RB");
		Play ("300");
		Assert.True (Vector3.Distance (GameObject.Find ("CursorFocus").transform.position, newMinion.transform.position) < 0.1f);
	}

	[Fact]
	public void MonsterMovesAndEats () {
		Load ("Main");
		// The monster must not move left from (8, 4).
		Play ("1 Joy0X=-1");
		Play ("70");
		Assert.Equal ("Main monster (8, 4) minion (1, 5) minion (2, 5) minion (3, 5)", Program.Status ());
		Play ("1 J2-RB");
		WalkToAltar ();
		Play ("1 J2-RB");
		WalkToAltar ();
		Play ("1 J2-RB");
		Play ("1 Joy1X=1");
		Play ("200");
		Play ("1 Joy1X=1");
		Play ("250");
		Play ("1 Joy0Y=1");
		Play ("70");
		Assert.Equal ("Main monster (8, 5) minion (8, 5) minion (2, 2) minion (2, 2)", Program.Status ());

		Play ("1 A-J1");
		Assert.Equal ("Main monster (8, 5) minion (2, 2) minion (2, 2)", Program.Status ());
		Assert.Equal ("Monster attack", Sprite (GameObject.Find ("Monster")));
		// A count given with an axis holds that axis for all of these frames.
		Play ("200 Joy0Y=-1");
		Play ("400 Joy0X=-1");
		Assert.Equal ("Main monster (2, 2) minion (2, 2) minion (2, 2)", Program.Status ());
		Play ("2 A-J1");
		// Once no minion is left, the WinMonster scene has no Monster or Minion, so Status is just
		// its name.
		Assert.Equal ("WinMonster", Program.Status ());
	}

	[Fact]
	public void StickSendsTheFocusedMinionToTheNextJunction () {
		Load ("Main");
		Play ("1 J2-RB");
		Play ("1 Joy1X=1");
		Assert.Equal ("Minion right", Sprite (Minion (1)));
		Play ("150");
		Assert.Equal ("Main monster (8, 4) minion (1, 5) minion (4, 5) minion (3, 5)", Program.Status ());
		Assert.Equal ("Minion stop", Sprite (Minion (1)));
		// Focus goes back to minion 0, which must stop on the same junction as minion 1.
		Play ("1 J2-LB");
		Play ("1 Joy1X=1");
		Play ("200");
		Assert.Equal ("Main monster (8, 4) minion (4, 5) minion (4, 5) minion (3, 5)", Program.Status ());
	}

	[Fact]
	public void MinionsCaptureAnAltarAndLoseIt () {
		Load ("Main");
		Checkpoint altar = Find<Checkpoint> ("CentreZiggurat 2 2");
		altar.loadTime = 2;
		altar.bonusByMinions = 1.5f;
		altar.unloadTime = 0.2f;
		WalkToAltar ();
		// WalkToAltar ran without sleeping, so the charge is awaited in real time.
		Assert.True (Until (() => altar.isCheckpointEnabled, 1.2));
		Assert.Equal ("altar charged", altar.spriteManager.GetComponent<SpriteRenderer> ().sprite.name);
		MinionJaugeScript bar = Find<GameDirector> ("Referee").scr;
		int hp = bar.actualhp;
		Assert.True (Until (() => bar.actualhp > hp, 1.5));
		Play ("1 Joy1X=1");
		Assert.True (Until (() => !altar.isCheckpointEnabled, 1));
	}

	[Fact]
	public void MinionsWinAtTargetAndMonsterWinsOnTime () {
		Load ("Main");
		GameDirector director = Find<GameDirector> ("Referee");
		director.targetPoints = 1;
		Find<Checkpoint> ("CentreZiggurat 2 2").loadTime = 0;
		WalkToAltar ();
		Assert.True (Until (() => Program.Status () == "WinMinions", 2));
		Assert.True (director.scr.actualhp > 150 && director.scrDe.actualhp > 150);

		Load ("Main");
		// 0.01 minutes is 0.6 seconds, well inside the two-second wait.
		Find<GameDirector> ("Referee").timerLimitMinutes = 0.01f;
		Assert.True (Until (() => Program.Status () == "WinMonster", 2));
	}

	[Fact]
	public void SlotsForgetMinionsAndBarsStayInBounds () {
		Load ("Main");
		Play ("1 Joy1X=1");
		Play ("200");
		Play ("1 Joy1X=1");
		Play ("250");
		// Once minion 0 has passed, the slot it crossed is cleared, and the junction where it
		// stopped holds it.
		Assert.Null (Find<FloorSlot> ("Floor 6 5").whoIsHere);
		Assert.Equal (Minion (0), Find<FloorSlot> ("Intersection 8 5").whoIsHere);

		MinionJaugeScript bar = Find<GameDirector> ("Referee").scr;
		// Healing and damage past the bar's range must stop at maxhp and at 0.
		bar.heal (1000);
		Assert.Equal (bar.maxhp, bar.actualhp);
		bar.damage (1000);
		Assert.Equal (0, bar.actualhp);
	}
}
