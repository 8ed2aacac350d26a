/*
 * Plays whole matches through Play's text commands and checks the report strings and live objects
 * for movement, jumping, kills, scoring, fades, pausing, shots and the bumper. Match resets the
 * world, picks the player count, 25 levels and Play, then waits five frames before each test's own
 * commands. Named finds an active object by name. Parallel runs are turned off because Engine,
 * Input, Time and the sound list hold static state that every test shares.
 */
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	internal static ManageLevel Match (string players = "TwoPlayers") {
		Start ();
		Do ("click " + players);
		Do ("click lvl25");
		Do ("click Play");
		Do ("wait 5");
		return Object.FindObjectOfType (typeof (ManageLevel)) as ManageLevel;
	}

	/// <summary>
	/// Inactive and destroyed objects are not searched, so they give null.
	/// </summary>
	static GameObject Named (string name) {
		foreach (Transform t in Object.FindObjectsOfType (typeof (Transform)))
			if (t.gameObject.name == name) return t.gameObject;
		return null;
	}

	[Fact]
	public void WalkingFlipsFacingAndStopsWhenLetGo () {
		Transform p = Match ().Player1.transform;
		Do ("hold Horizontal1 1");
		Do ("wait 4");
		// Each command runs its own frame, so the hold plus four waits make five frames. Reaching
		// x 1 means 0.2 per frame, and one frame back gives 0.8.
		Assert.Equal (1, p.position.x, 3);
		Assert.True (p.localScale.x > 0);
		Do ("hold Horizontal1 -1");
		Assert.Equal (0.8, p.position.x, 3);
		Assert.True (p.localScale.x < 0);
		Do ("hold Horizontal1 0");
		Do ("wait 5");
		Assert.Equal (0.8, p.position.x, 3);
	}

	[Fact]
	public void JumpsOnlyFromTheGroundAndLands () {
		Controller2D p = Match ("OnePlayer").Player1.GetComponent (typeof (Controller2D)) as Controller2D;
		Do ("wait 70");
		Do ("press Action1");
		Do ("wait 10");
		Assert.False (p.isGrounded);
		float rising = p.rigidbody2D.velocity.y;
		Do ("press Action1");
		Assert.True (p.rigidbody2D.velocity.y < rising);
		Do ("wait 60");
		Assert.True (p.isGrounded);
		// Resting on the ground's top at 0 puts the centre of the 1.8-high box at 0.9.
		Assert.Equal (0.9, p.transform.position.y, 3);
	}

	[Fact]
	public void SpikeKillsOnlyThatPlayer () {
		ManageLevel level = Match ();
		Do ("hold Horizontal2 -1");
		Do ("hold Horizontal2 0");
		string line = Do ("hold Horizontal1 1");
		// Player2 takes one step left to -0.2 before Player1 walks right toward the spike at x 4.
		// Polling one frame at a time catches the first report with a wasted mark.
		for (int i = 0; i < 30 && !line.Contains ("| wasted 1 |"); i++) line = Do ("wait 1");
		Assert.Equal (0, level.Player1.transform.position.x);
		Assert.Equal (-0.2, level.Player2.transform.position.x, 3);
		Assert.InRange (Named ("WastedP1").transform.position.x, 3, 4);
	}

	[Fact]
	public void DoorScoresOnceThenShowsARoom () {
		ManageLevel level = Match ();
		Do ("hold Horizontal2 1");
		Do ("hold Horizontal2 0");
		Do ("hold Horizontal1 -1");
		for (int i = 0; i < 50 && level.totalScore == 0; i++) Do ("wait 1");
		Do ("hold Horizontal1 0");
		// Twenty frames after scoring, the fade is full and Player1 still stands where it scored.
		// Forty frames later both players are at x 0 and the fade falls by 0.05 in one frame.
		Assert.Contains ("| 1 / 25 | Player1 -6.20,0.90 left 1 | Player2 0.20,0.90 right 0 | pause off | fade 1.00 |", Do ("wait 20"));
		Assert.Contains ("| 1 / 25 | Player1 0.00,0.90 left 1 | Player2 0.00,0.90 right 0 | pause off | fade 0.50 |", Do ("wait 40"));
		Assert.Contains ("| fade 0.45 |", Do ("wait 1"));
		Assert.Equal (0, (level.currentLvl.GetComponentInChildren (typeof (Door)) as Door).changeMap);
	}

	[Fact]
	public void MatchEndsAtTheChosenNumberOfDoors () {
		Match ();
		Do ("hold Horizontal1 -1");
		string last = "", line = "";
		// Each pass runs ten frames, allowing up to 3000 in all. The report before the menu holds
		// the last counter, 24 of 25.
		for (int i = 0; i < 300 && !line.StartsWith ("menu"); i++) {
			last = line;
			line = Do ("wait 10");
		}
		Assert.StartsWith ("menu: MainPage", line);
		Assert.Contains ("| 24 / 25 |", last);
	}

	[Fact]
	public void StartPausesAndResumesTheMatch () {
		Match ();
		Assert.Contains ("| pause on |", Do ("press Start"));
		Assert.Contains ("| Player1 0.00,", Do ("hold Horizontal1 1"));
		// While paused, Player1 stays at 0.00 despite the held axis. The frame that unpauses moves
		// it 0.20.
		Assert.Matches ("Player1 0.20,.* pause off", Do ("press Start"));
	}

	[Fact]
	public void GunFiresNumberedShotsThatFlyLeftExpireAndKill () {
		Match ("OnePlayer");
		Transform first = Named ("Projectile_Gun_0").transform;
		float x = first.position.x;
		Do ("wait 10");
		// Ten frames move the shot 2 units left, which is 0.2 per frame.
		Assert.Equal (x - 2, first.position.x, 3);
		Do ("wait 85");
		Assert.NotNull (Named ("Projectile_Gun_0"));
		Do ("wait 5");
		Assert.Null (Named ("Projectile_Gun_0"));
		Do ("wait 45");
		Assert.Null (Named ("Projectile_Gun_1"));
		string line = Do ("wait 5");
		Assert.NotNull (Named ("Projectile_Gun_1"));
		for (int i = 0; i < 500 && !line.Contains ("| wasted 1 |"); i++) line = Do ("press Action1");
		Assert.Contains ("| wasted 1 | shots 0 |", line);
	}

	[Fact]
	public void BumperPushesWhileInsideWithOneSound () {
		Transform p = Match ().Player1.transform;
		string seen = Do ("hold Horizontal1 -1");
		while (p.position.x > -2.6f) seen += Do ("wait 1");
		seen += Do ("hold Horizontal1 0");
		float inside = p.position.x;
		seen += Do ("wait 20");
		Assert.True (p.position.x > inside + 0.3f);
		float outside = p.position.x;
		seen += Do ("wait 5");
		Assert.Equal (outside, p.position.x);
		// Splitting on "Bump" gives two parts only when exactly one bump sound was reported.
		Assert.Equal (2, seen.Split ("Bump").Length);
	}

	[Fact]
	public void HeavyShotClosesOnItsTargetUntilItIsGone () {
		Match ();
		Projectile shot = Named ("Projectile_Gun_0").GetComponent (typeof (Projectile)) as Projectile;
		GameObject target = new GameObject ("Target");
		shot.SetTarget (target.transform, ProjectileType.Heavy);
		float far = shot.transform.position.magnitude;
		Do ("wait 10");
		// The target sits at the origin, so magnitude is the distance to it. Ten frames close that
		// distance by 1, which is 0.1 per frame.
		Assert.Equal (far - 1, shot.transform.position.magnitude, 3);
		Object.Destroy (target);
		Do ("wait 1");
		Assert.Equal (ProjectileType.Normal, shot.type);
	}
}
