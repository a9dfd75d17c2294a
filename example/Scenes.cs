using UnityEngine;

/// <summary>
/// What Unity's scene and prefab files would hold: placeholder objects with only the references that
/// the scripts use. Scene 0 is the menu, scene 1 the cave.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Index 0 builds the menu, which holds only the controllers; index 1 builds the cave.
		Host.scenes = new System.Action[] { Controllers, Cave };
	}

	/// <summary>
	/// In both scenes, so either can be started on its own; the static flags keep one of each.
	/// </summary>
	static void Controllers()
	{
		GameObject controllers = new GameObject("Controllers");
		// Prefabs get no messages and are only copied; the scene keeps just the controllers that
		// hold references to them.
		GameObject gui = new GameObject("Gui", true) { tag = "Gui" };
		gui.AddComponent<Gui>();
		controllers.AddComponent<GuiController>().guiPrefab = gui;
		GameObject soundSource = new GameObject("SoundSource", true) { tag = "SoundSource" };
		soundSource.AddComponent<AudioSource>();
		soundSource.AddComponent<SoundSource>();
		controllers.AddComponent<SoundSourceController>().soundSourcePrefab = soundSource;
	}

	/// <summary>
	/// Puts the object on the ground plane at y 0; "Untagged" is also what GameObject starts with.
	/// </summary>
	static GameObject Place(string name, float x, float z, string tag = "Untagged")
	{
		GameObject placed = new GameObject(name) { tag = tag };
		placed.transform.position = new Vector3(x, 0, z);
		return placed;
	}

	/// <summary>
	/// The new object is made at the origin; only its Anchor script is given the anchor's
	/// Transform.
	/// </summary>
	static GameObject Anchored(string name, GameObject anchor)
	{
		GameObject anchored = new GameObject(name);
		anchored.AddComponent<Anchor>().anchor = anchor.transform;
		return anchored;
	}

	static GameObject Remains(string name)
	{
		GameObject remains = new GameObject(name, true);
		remains.AddComponent<SelfDestruct>();
		return remains;
	}

	/// <summary>
	/// A Collider with the default radius of 0.5 makes each copied shot take part in the host's
	/// trigger checks.
	/// </summary>
	static GameObject Shot(string name)
	{
		GameObject shot = new GameObject(name, true);
		shot.AddComponent<Collider>();
		return shot;
	}

	/// <summary>
	/// For example, Lane(-60, 60) gives (-60, 60), (-30, 23) and about (-7.06, -7.94).
	/// </summary>
	static Transform[] Lane(float x, float z)
	{
		// From a corner to about 10 units from the MacGuffin at (0, 0, -15).
		return new[] { Place("Waypoint", x, z).transform, Place("Waypoint", x / 2, z / 2 - 7).transform, Place("Waypoint", x / 8.5f, z / 8.5f - 15).transform };
	}

	static void Cave()
	{
		Controllers();
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 50, 0);
		// The camera is pitched 90 degrees to look straight down, then turned -45 about y. So
		// screen right maps to the ground's (+x, -z) diagonal.
		camera.transform.rotation = Quaternion.Euler(90, -45, 0);
		// 2 × 40 units over 640 pixels gives 0.125 ground units per screen pixel in
		// ScreenPointToRay.
		camera.AddComponent<Camera>().orthographicSize = 40;

		GameObject body = Place("Player", 0, 0, "Player");
		// CharacterController derives from Collider, so the player's radius-1 sphere also raises
		// triggers.
		body.AddComponent<CharacterController>().radius = 1;
		body.AddComponent<AudioSource>();
		Player player = body.AddComponent<Player>();
		player.display = Anchored("Display", body);
		player.display.AddComponent<Renderer>();
		// Both fields hold the same Transform.
		player.targetting = player.targettingArrow = Anchored("Targetting", body).transform;
		player.wheelsLeft = new[] { Anchored("Wheel Left", body), Anchored("Wheel Left", body) };
		player.wheelsRight = new[] { Anchored("Wheel Right", body), Anchored("Wheel Right", body) };
		player.projectile = Shot("Projectile");
		player.projectile.AddComponent<Projectile>().remains = Remains("Projectile Remains");
		player.remains = Remains("Player Remains");
		// The enemy prefab reuses this material and the two clips below.
		player.materialLightUp = new Material { name = "Light Up" };
		player.hitSound = new AudioClip { name = "Hit" };
		player.fireSound = new AudioClip { name = "Fire" };

		Place("Ship", 0, -10).AddComponent<Ship>();
		GameObject macGuffin = Place("MacGuffin", 0, -15, "MacGuffin");
		macGuffin.AddComponent<Collider>().radius = 2;
		macGuffin.AddComponent<MacGuffin>().remains = Remains("MacGuffin Remains");

		GameObject enemyPrefab = new GameObject("Enemy", true) { tag = "Enemy" };
		enemyPrefab.AddComponent<Collider>().radius = 1;
		enemyPrefab.AddComponent<AudioSource>();
		enemyPrefab.AddComponent<Renderer>();
		Enemy enemy = enemyPrefab.AddComponent<Enemy>();
		// Three empty slots. The tests expect each spawned enemy to carry the Transform array of
		// one lane.
		enemy.waypoints = new Transform[3];
		// Both point at the prefab itself; Instantiate repoints them to the clone and its
		// Transform.
		enemy.display = enemyPrefab;
		enemy.creationPoint = enemyPrefab.transform;
		enemy.projectile = Shot("Enemy Projectile");
		enemy.projectile.AddComponent<ProjectileEnemy>().remains = Remains("Enemy Projectile Remains");
		// Unlike the other remains, this one gets a Renderer and SingularFade rather than
		// SelfDestruct.
		enemy.remains = new GameObject("Enemy Remains", true);
		enemy.remains.AddComponent<Renderer>();
		enemy.remains.AddComponent<SingularFade>();
		enemy.materialLightUp = player.materialLightUp;
		enemy.hitSound = player.hitSound;
		enemy.fireSound = player.fireSound;
		EnemyController spawner = new GameObject("EnemyController").AddComponent<EnemyController>();
		spawner.waypoints01 = Lane(-60, 60);
		spawner.waypoints02 = Lane(60, 60);
		spawner.waypoints03 = Lane(60, -60);
		spawner.waypoints04 = Lane(-60, -60);
		spawner.macGuffin = macGuffin;
		spawner.enemy = enemyPrefab;

		// Along the way that VerticalLeft 1 drives; each gem is one of the parts.
		GameObject gemRemains = new GameObject("Gem Remains", true);
		gemRemains.AddComponent<Renderer>();
		gemRemains.AddComponent<SingularMove>().translation = new Vector3(0, 1, 0);
		// k from 4 to 23 gives 20 gems, from (-6, 6) to (-34.5, 34.5), each step 1.5 along both
		// axes. All of them share one remains prefab.
		for (int k = 4; k <= 23; k++)
		{
			GameObject gem = Place("Gem", -1.5f * k, 1.5f * k);
			gem.AddComponent<Collider>().radius = 1;
			Gem script = gem.AddComponent<Gem>();
			script.currencyValue = 1;
			script.remains = gemRemains;
		}

		// Tagged "Wall" with radius 3. The second pillar stands between (-22, -22) and (-10, -10)
		// on the diagonal the wall test uses.
		Place("Pillar", 15, 15, "Wall").AddComponent<Collider>().radius = 3;
		Place("Pillar", -15, -15, "Wall").AddComponent<Collider>().radius = 3;
	}
}
