using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Cave : Game
{
	public Cave()
	{
		LoadCave();
	}

	/// <summary>
	/// The 50 frames give the turret a second to turn before the caller acts.
	/// </summary>
	static void Aim(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Frames(50);
	}

	/// <summary>
	/// Space is held for exactly one frame, then all keys are cleared, so GetKeyDown sees one
	/// press.
	/// </summary>
	static void Fire()
	{
		Input.keys.Add(KeyCode.Space);
		Frames(1);
		Input.keys.Clear();
	}

	/// <summary>
	/// pattern is a regular expression, so parentheses need escaping, as in the ExternalCall check.
	/// </summary>
	int Printed(string pattern) => Regex.Matches(output.ToString(), pattern).Count;

	[Fact]
	public void AxesDriveThePlayerAtFortyFiveDegrees()
	{
		Transform player = Find("Player").transform;
		Input.axes["VerticalLeft"] = 1;
		// 0.5 units per frame on both x and z: 50 frames end at (-25, 25), a heading of atan2(-1,
		// 1), which is 315 degrees.
		Frames(50);
		Assert.Equal("(-25.0, 0.0, 25.0)", player.position.ToString());
		Assert.InRange(Find("Display").transform.localEulerAngles.y, 314, 316);
		Assert.True(Get<Player>("Player").wheelsLeft[0].transform.rotation.x > 0.9f && Get<Player>("Player").wheelsRight[0].transform.rotation.x < -0.9f);
		Input.axes["VerticalLeft"] = 0;
		Frames(10);
		Assert.Equal("(-25.0, 0.0, 25.0)", player.position.ToString());
	}

	[Fact]
	public void TurretTurnsToTheGroundUnderThePointer()
	{
		// 100 pixels below centre is 12.5 ground units. The -45 camera yaw turns that into about
		// (8.8, 0, -8.8) from the player, a heading of 135 degrees.
		Aim(480, 220);
		Assert.InRange(Find("Targetting").transform.localEulerAngles.y, 134, 136);
	}

	[Fact]
	public void SpaceOrMouseFiresOneShotPerThreeHundredFiftyMilliseconds()
	{
		Input.keys.Add(KeyCode.Space);
		// One second of Space gives shots at about 0, 0.35 and 0.70 s; the next would fall after
		// the 50 frames. After the pause, Mouse0 fires at once.
		Frames(50);
		Assert.Equal(3, Printed("sound: Fire"));
		Input.keys.Clear();
		Frames(50);
		Assert.Equal(3, Printed("sound: Fire"));
		Input.keys.Add(KeyCode.Mouse0);
		Frames(1);
		Assert.Equal(4, Printed("sound: Fire"));
	}

	[Fact]
	public void PlayerShotsHurtEnemiesStopAtWallsOrVanish()
	{
		Enemy enemy = Enemies()[0];
		enemy.transform.position = new Vector3(0, 0, 15);
		// (580, 420) is 100 pixels right and up; through the camera's yaw that points straight
		// along +z at the enemy.
		Aim(580, 420);
		Fire();
		Frames(10);
		Vector3 shot = Find("Projectile(Clone)").transform.position;
		Assert.True(Vector3.Distance(shot, new Vector3(0, 0, 5)) < 0.01f);
		Frames(20);
		Assert.Equal(85, enemy.health);
		Assert.Equal(1, Count("Projectile Remains(Clone)"));
		// 100 pixels right alone points toward the pillar at (15, 15), so the shot ends as
		// remains.
		Aim(580, 320);
		Fire();
		Frames(40);
		Assert.Equal(0, Count("Projectile(Clone)"));
		Assert.Equal(2, Count("Projectile Remains(Clone)"));
		// This aim points along +x, past everything. The shot lasts 150 frames after the firing
		// frame and is gone one frame later.
		Aim(580, 220);
		Fire();
		Frames(150);
		Assert.Equal(1, Count("Projectile(Clone)"));
		Frames(1);
		Assert.Equal(0, Count("Projectile(Clone)"));
	}

	[Fact]
	public void WavesSendTwentyEnemiesOneASecondOverTheFourLanes()
	{
		EnemyController spawner = Get<EnemyController>("EnemyController");
		Transform[][] lanes = { spawner.waypoints01, spawner.waypoints02, spawner.waypoints03, spawner.waypoints04 };
		GameObject macGuffin = Find("MacGuffin");
		// One enemy appears every 50 frames, the lanes cycling in order 1, 2, 3, 4. After the
		// twentieth, the count stays at 20.
		for (int i = 0; i < 20; i++)
		{
			Enemy enemy = Enemies()[i];
			Assert.Equal(i + 1, Enemies().Count);
			Assert.InRange(Vector3.Distance(lanes[i % 4][0].position, enemy.transform.position), 0, 0.5f);
			Assert.Equal(lanes[i % 4], enemy.waypoints);
			Assert.Same(macGuffin, enemy.macGuffin);
			Frames(50);
		}
		Assert.Equal(20, Enemies().Count);
		Assert.Equal(lanes[0], Enemies()[0].waypoints);
	}

	[Fact]
	public void EnemyFollowsItsLaneAndRestsAtTheLastWaypoint()
	{
		// The player is moved far away, so the enemy keeps to its lane.
		Find("Player").transform.position = new Vector3(500, 0, 500);
		Enemy enemy = Enemies()[0];
		Frames(100);
		Assert.InRange(Vector3.Distance(enemy.transform.position, enemy.waypoints[1].position), 7, 8.2);
		Frames(250);
		Vector3 rest = enemy.transform.position;
		Assert.InRange(Vector3.Distance(rest, enemy.waypoints[2].position), 0, 0.5);
		Frames(100);
		Assert.Equal(rest, enemy.transform.position);
	}

	[Fact]
	public void EnemyNearThePlayerStopsFacesItAndFiresEveryTwoSeconds()
	{
		Enemy enemy = Enemies()[0];
		// At (0, 0, 15) the enemy is close to the player at the origin. It turns to face -z, which
		// is 180 degrees, and fires in the first frame.
		enemy.transform.position = new Vector3(0, 0, 15);
		Frames(1);
		Assert.InRange(enemy.transform.localEulerAngles.y, 179, 181);
		Assert.Equal(1, Count("Enemy Projectile(Clone)"));
		Frames(99);
		// 15 damage per hit: the first shot lands within 100 frames, and the second within the
		// next 40.
		Assert.Equal(85, Gui.health);
		Frames(40);
		Assert.Equal(70, Gui.health);
		Assert.Equal("(0.0, 0.0, 15.0)", enemy.transform.position.ToString());
	}

	[Fact]
	public void EnemyHitFlashesSoundsAndDiesAtZero()
	{
		Enemy enemy = Enemies()[0];
		enemy.TakeDamage(15);
		Assert.Equal(85, enemy.health);
		Assert.Same(enemy.materialLightUp, enemy.renderer.material);
		Assert.Equal(1, Printed("sound: Hit"));
		Frames(5);
		Assert.NotSame(enemy.materialLightUp, enemy.renderer.material);
		// Six more hits of 15 take 85 to -5. Destroy takes effect at the end of the next frame.
		for (int i = 0; i < 6; i++)
			enemy.TakeDamage(15);
		Frames(1);
		Assert.False(enemy);
		Assert.Equal(1, Count("Enemy Remains(Clone)"));
	}

	[Fact]
	public void EnemyShotsStopAtWalls()
	{
		// The pillar at (-15, -15) with radius 3 sits between the enemy and the player, so the
		// shot stops and health stays 100.
		Find("Player").transform.position = new Vector3(-10, 0, -10);
		Enemies()[0].transform.position = new Vector3(-22, 0, -22);
		Frames(50);
		Assert.Equal(1, Count("Enemy Projectile Remains(Clone)"));
		Assert.Equal(100, Gui.health);
	}

	[Fact]
	public void PlayerDeathEndsTheGameAndContinueResetsTheMenu()
	{
		Player player = Get<Player>("Player");
		player.TakeDamage(15);
		Frames(1);
		Assert.Contains("Box: Hull-Integrity: 85%", GUI.drawn);
		player.TakeDamage(90);
		Frames(1);
		Assert.False(player);
		Assert.Equal(1, Count("Player Remains(Clone)"));
		Assert.Contains("NOOOOOOOOOOO", Drawn);
		Enemy enemy = Enemies()[0];
		Vector3 at = enemy.transform.position;
		Gui.score = 20;
		Frames(1);
		// Enemies keep moving after the player dies, and no exception reaches the output.
		Assert.NotEqual(at, enemy.transform.position);
		Assert.DoesNotContain("Exception", output.ToString());
		Gui.score = 3;
		Gui.integrity = 40;
		// Continue loads level 0 and resets score, health and integrity, whatever values were set
		// before.
		Click("Continue");
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("Button: Start Game", GUI.drawn);
		Assert.True(Gui.score == 0 && Gui.health == 100 && Gui.integrity == 100);
	}

	[Fact]
	public void EnemiesAtRestShootTheMacGuffinUntilTheGameIsOver()
	{
		Find("Player").transform.position = new Vector3(500, 0, 500);
		MacGuffin macGuffin = Get<MacGuffin>("MacGuffin");
		Frames(300);
		Assert.InRange(macGuffin.health, 1, 99);
		Assert.Equal(macGuffin.health, Gui.integrity);
		// The loop stops early once the MacGuffin is destroyed; 700 frames is only the upper
		// bound.
		for (int i = 0; i < 700 && macGuffin; i++)
			Host.Frame();
		Assert.False(macGuffin);
		Assert.Equal(1, Count("MacGuffin Remains(Clone)"));
		Assert.Contains("NOOOOOOOOOOO", Drawn);
	}

	[Fact]
	public void GemsSpinAndTouchingOneAddsAPart()
	{
		Transform gem = Find("Gem").transform;
		Frames(50);
		// Fifty frames of spin end at about 15.3 degrees.
		Assert.InRange(gem.localEulerAngles.y, 15, 15.6);
		Input.axes["VerticalLeft"] = 1;
		// Moving 0.5 a frame on each axis, the player's radius-1 sphere reaches the first gem, at
		// (-6, 6) with radius 1, in about the tenth frame.
		Frames(12);
		Assert.False(gem);
		Assert.Contains("Box: Parts Found: 1", GUI.drawn);
		Assert.Equal(1, Count("Gem Remains(Clone)"));
	}

	[Fact]
	public void AllPartsThenTheShipIsAnEscape()
	{
		Input.axes["VerticalLeft"] = 1;
		// 75 frames forward end at (-37.5, 37.5), past the last gem, so all 20 parts are found; 75
		// frames back return to the start.
		Frames(75);
		Assert.Contains("Now return to the ship!!", Drawn);
		Input.axes["VerticalLeft"] = -1;
		Frames(75);
		Assert.Contains("Box: Wonderful, Commander", Drawn);
		// The parentheses are escaped because Printed takes a regex.
		Assert.Equal(1, Printed("ExternalCall kongregate.stats.submit\\(escaped, 1\\)"));
		Click("Again!");
		Frames(1);
		Assert.Contains("Button: Start Game", GUI.drawn);
	}
}
