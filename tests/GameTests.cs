using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the few objects its job needs and drives them as the game is run: held keys,
// frames of the engine, and public methods only where another script or a button calls them.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one; Time.time restarts
	/// at 0, which matters because Invoke schedules calls at Time.time plus a delay.
	/// </summary>
	public GameTests()
	{
		GameObject.all.Clear();
		Input.held.Clear();
		Time.timeScale = 1;
		Time.time = 0;
		Application.loadedLevel = 0;
	}

	static void Run(float seconds, params KeyCode[] keys)
	{
		Input.held.Clear();
		Input.held.UnionWith(keys);
		// The keys replace any held before, so Run with no keys releases all. Frames are rounded
		// from seconds * 60: Run(0.1f) steps 6 frames and Run(9.9f) steps 594. With Time.timeScale
		// at 0, frames still run Update, but each deltaTime is 0.
		for (var frames = Math.Round(seconds * 60); frames > 0; frames--)
		{
			Engine.Step(1 / 60f);
		}
	}

	static GameObject Place(string tag, float x, float z, float triggerRadius)
	{
		var placed = new GameObject(tag) { tag = tag };
		placed.transform.position = new Vector3(x, 0, z);
		// A positive radius gives a trigger of that radius, and 0 gives a CharacterController of
		// radius 0.5, as the player has. Objects touch when their distance is below the sum of
		// their radii, so a radius-1 trigger on the player's spot overlaps it (0 < 1.5).
		var collider = triggerRadius > 0 ? placed.AddComponent<Collider>() : placed.AddComponent<CharacterController>();
		collider.isTrigger = triggerRadius > 0;
		collider.radius = Math.Max(triggerRadius, 0.5f);
		return placed;
	}

	static PlayerMovement Player()
	{
		var player = Place("Player", 0, 0, 0);
		player.AddComponent<Animation>();
		var kang = player.AddComponent<PlayerMovement>();
		kang.collectableTextGO = new GameObject("Collectables");
		kang.collectableTextGO.AddComponent<Text>();
		kang.heartfull1 = new GameObject("Heart1");
		kang.heartfull2 = new GameObject("Heart2");
		kang.heartfull3 = new GameObject("Heart3");
		kang.gameOverPanel = new GameObject("GameOverPanel");
		kang.shooterPoint = new GameObject("ShooterPoint");
		kang.shooterPoint.transform.position = new Vector3(1, 2, 3);
		kang.boomerangProjectile = new GameObject("Boomerang");
		kang.boomerangProjectile.AddComponent<Rigidbody>();
		// Left inactive, so counts of active objects named Boomerang leave it out and see only
		// later copies, which Instantiate makes active.
		kang.boomerangProjectile.SetActive(false);
		return kang;
	}

	static EnemyAttack Enemy(float x, float z, bool isSnake)
	{
		var enemy = new GameObject("Enemy") { tag = "Enemy" };
		enemy.transform.position = new Vector3(x, 0, z);
		enemy.AddComponent<Animation>();
		var attack = enemy.AddComponent<EnemyAttack>();
		attack.isSnake = isSnake;
		// Enemies have no collider and so never trigger; the clip name Bite shows an attack in
		// Animation.clip.
		attack.attackAnimation = "Bite";
		return attack;
	}

	[Fact]
	public void WalkingTurnsMovesAndJumps()
	{
		var kang = Player();
		Run(9, KeyCode.D);
		// forward is (sin yaw, 0, cos yaw), so x = 1 means nine seconds of D left the yaw at 90
		// degrees, modulo 360, facing +x.
		Assert.Equal(1, kang.transform.forward.x, 3);
		Run(1, KeyCode.W);
		Assert.Equal(6, kang.transform.position.x, 1);
		Assert.Equal(0, kang.transform.position.z, 1);
		Assert.Equal("KangRun", kang.animation.clip);
		Run(0.2f, KeyCode.Space);
		Assert.True(kang.transform.position.y > 1);
		Assert.Equal("KangJump", kang.animation.clip);
		Run(1);
		Assert.Equal(0, kang.transform.position.y);
		Assert.Equal("KangIdle", kang.animation.clip);
	}

	[Fact]
	public void BoomerangIsThrownOncePerReloadAndNotNearAChest()
	{
		var kang = Player();
		Run(0.6f);
		Run(0.4f, KeyCode.LeftControl);
		Assert.Null(kang.boomerangProjectilePrefab);
		Run(1.5f, KeyCode.LeftControl);
		var thrown = GameObject.all.Where(o => o.name == "Boomerang" && o.activeSelf).ToList();
		Assert.Equal(new[] { kang.boomerangProjectilePrefab }, thrown);
		Assert.Equal("(1.0, 2.0, 3.0)", thrown[0].transform.position.ToString());
		Assert.Equal("(0.0, 0.0, 200.0)", thrown[0].rigidbody.force.ToString());
		Run(1.2f, KeyCode.LeftControl);
		// The inactive original and two thrown copies; three more seconds of Control after
		// ToggleNearChest are expected to add none.
		Assert.Equal(3, GameObject.all.Count(o => o.name == "Boomerang"));
		kang.ToggleNearChest();
		Run(3, KeyCode.LeftControl);
		Assert.Equal(3, GameObject.all.Count(o => o.name == "Boomerang"));
	}

	[Fact]
	public void HeartsFollowLifesAndWaterEndsTheGame()
	{
		var kang = Player();
		var ui = new GameObject("MainUI").AddComponent<MainUI>(); // updates after the player
		ui.pausePanel = new GameObject("PausePanel");
		ui.LoadScene(1);
		Run(0.1f);
		kang.AdjustHealth(1);
		Run(0.1f);
		Assert.True(kang.heartfull2.activeSelf);
		Assert.False(kang.heartfull3.activeSelf);
		// The next step sends OnTriggerEnter. The trigger still overlaps later, but Engine sends
		// enter only when a pair starts touching, so no further life is taken.
		Place("Enemy", 0, 0, 1);
		Run(0.1f);
		Assert.Equal(1, kang.lifes);
		Assert.False(kang.heartfull2.activeSelf);
		kang.AddCollectable();
		Run(0.1f);
		Assert.Equal(2, kang.lifes);
		Assert.Equal("1", kang.collectableTextGO.GetComponent<Text>().text);
		Assert.False(kang.gameOverPanel.activeSelf);
		Place("Water", 0, 0, 1);
		Run(0.1f);
		Assert.False(kang.heartfull1.activeSelf);
		Assert.True(kang.gameOverPanel.activeSelf);
		Run(1, KeyCode.W);
		// The test expects timeScale 0 after game over, which makes every deltaTime 0, so holding
		// W moves nothing.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, kang.transform.position.z);
	}

	[Fact]
	public void SnakesBiteInRangeOthersOnlyCloseAndFacing()
	{
		var kang = Player();
		var snake = Enemy(0, 4, true);
		// Yaw -90 gives forward (-1, 0, 0), towards the player 3 units away; the enemy at x = -2
		// faces +z until turned 90 degrees, to +x, towards the player.
		Enemy(3, 0, false).transform.Rotate(new Vector3(0, -90, 0));
		var sideways = Enemy(-2, 0, false);
		Run(0.1f);
		Assert.Equal(2, kang.lifes);
		Assert.Equal("Bite", snake.animation.clip);
		Assert.Null(sideways.animation.clip);
		sideways.transform.Rotate(new Vector3(0, 90, 0));
		Run(1.8f);
		Assert.Equal(2, kang.lifes);
		kang.AdjustHealth(1);
		Run(0.3f);
		Assert.Equal(-1, kang.lifes);
		Assert.Equal("Bite", sideways.animation.clip);
		Assert.True(kang.gameOverPanel.activeSelf);
	}

	[Fact]
	public void DeadEnemyRespawnsUnderTheSpawnerWhenThePlayerIsFar()
	{
		var player = Place("Player", 0, 0, 0);
		var spawner = new GameObject("Spawner");
		spawner.transform.position = new Vector3(0, 0, 40);
		var respawn = spawner.AddComponent<EnemyRespawn>();
		respawn.respawnPoint = spawner;
		respawn.enemy = new GameObject("Snake") { tag = "Enemy" };
		var health = respawn.enemy.AddComponent<EnemyHealth>();
		health.enemy = respawn.enemy;
		health.enemyHealth = 2;
		respawn.enemy.SetActive(false);
		Run(0.1f);
		var first = respawn.actualEnemy;
		first.GetComponent<EnemyHealth>().AdjustEnemyHealth(1);
		Assert.Contains(first, GameObject.all);
		first.GetComponent<EnemyHealth>().AdjustEnemyHealth(1);
		Assert.DoesNotContain(first, GameObject.all);
		// No new enemy is expected within 4.8 s of the kill but one by 5.2 s, at the spawner and
		// parented to it.
		Run(4.8f);
		Assert.Same(first, respawn.actualEnemy);
		Run(0.4f);
		var second = respawn.actualEnemy;
		Assert.NotSame(first, second);
		Assert.Same(spawner.transform, second.transform.parent);
		Assert.Equal(spawner.transform.position, second.transform.position);
		player.transform.position = spawner.transform.position;
		Run(0.1f);
		second.GetComponent<EnemyHealth>().AdjustEnemyHealth(2);
		// With the player on the spawner no respawn is expected even after 6 s; moving 40 units
		// away brings one within 0.1 s.
		Run(6);
		Assert.Same(second, respawn.actualEnemy);
		player.transform.position = Vector3.zero;
		Run(0.1f);
		Assert.NotSame(second, respawn.actualEnemy);
		Assert.Single(GameObject.all, o => o.tag == "Enemy" && o.activeSelf);
	}

	[Fact]
	public void PauseKeyPausesOnlyInLevelOneAndResumeRestartsTime()
	{
		var ui = new GameObject("MainUI").AddComponent<MainUI>();
		ui.pausePanel = new GameObject("PausePanel");
		Run(0.5f, KeyCode.Pause);
		Assert.False(ui.pause);
		ui.LoadScene(1);
		Run(0.1f, KeyCode.Pause);
		Assert.True(ui.pausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		ui.TogglePauseMenu();
		Run(0.1f);
		Assert.False(ui.pausePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PortalMovesThePlayerToItsDestinationOrTheDefaultDropZone()
	{
		var player = Place("Player", 0, 0, 0);
		var destination = new GameObject("Destination");
		destination.transform.position = new Vector3(-20, 0, 0);
		// The player is moved onto a portal between steps, so the next step's OnTriggerEnter
		// fires; the portal with no destination is expected to send the player to dz_Default.
		Place("Portal", 10, 0, 1).AddComponent<Portal>().destination = destination;
		Place("Portal", 0, 10, 1).AddComponent<Portal>();
		new GameObject("dz_Default").transform.position = new Vector3(20, 0, 0);
		player.transform.position = new Vector3(10, 0, 0);
		Run(0.1f);
		Assert.Equal(destination.transform.position, player.transform.position);
		player.transform.position = new Vector3(0, 0, 10);
		Run(0.1f);
		Assert.Equal(new Vector3(20, 0, 0), player.transform.position);
	}

	[Fact]
	public void RainStartsAndStopsOnTheRollsWhileThePlayerIsNear()
	{
		var player = Place("Player", 0, 0, 0);
		var rain = Place("RainArea", 0, 0, 5).AddComponent<RandomRain>();
		rain.RainingSystem = new GameObject("Rain");
		// Random.Range excludes its max, so each pair fixes the roll: 50 here, then 49, then 99.
		// Rain is expected to begin between 9.9 s and 10.1 s.
		rain.minChanceOfRain = 50;
		rain.maxChanceOfRain = 51;
		Run(9.9f);
		Assert.False(rain.isRaining);
		Run(0.2f);
		Assert.True(rain.RainingSystem.activeSelf);
		rain.minChanceOfRain = 49;
		rain.maxChanceOfRain = 50;
		Run(10);
		Assert.False(rain.RainingSystem.activeSelf);
		rain.minChanceOfRain = 99;
		rain.maxChanceOfRain = 100;
		Run(10);
		Assert.True(rain.isRaining);
		player.transform.position = new Vector3(100, 0, 0);
		Run(5);
		Assert.True(rain.isRaining);
		Run(5);
		Assert.False(rain.isRaining);
		Assert.False(rain.RainingSystem.activeSelf);
	}

	[Fact]
	public void SnowFallsWhileThePlayerIsInTheArea()
	{
		// 100 units is beyond the touch distance of 5.5, so only the moves onto and off the area
		// give enter and exit messages.
		var player = Place("Player", 100, 0, 0);
		var snow = Place("SnowArea", 0, 0, 5).AddComponent<ActivateSnow>();
		snow.Snow = new GameObject("Snow");
		Run(0.1f);
		Assert.False(snow.Snow.activeSelf);
		player.transform.position = Vector3.zero;
		Run(0.1f);
		Assert.True(snow.Snow.activeSelf);
		player.transform.position = new Vector3(100, 0, 0);
		Run(0.1f);
		Assert.False(snow.Snow.activeSelf);
	}
}
