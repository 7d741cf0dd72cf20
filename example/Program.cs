// Does the engine's part for the game's scripts: builds the level as its scene would hold it, then
// reads lines of held keys and seconds from standard input, e.g. "W+Space 0.5" ("-" for no key),
// runs that many frames at 60 a second and prints the state of the game after them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var ui = new GameObject("MainUI").AddComponent<MainUI>();
ui.pausePanel = new GameObject("PausePanel");

var player = Place("Player", 0, 0, 0.5f, false);
player.tag = "Player";
player.AddComponent<Animation>();
var kang = player.AddComponent<PlayerMovement>();
kang.collectableTextGO = new GameObject("Collectables");
kang.collectableTextGO.AddComponent<Text>();
kang.heartfull1 = new GameObject("Heart1");
kang.heartfull2 = new GameObject("Heart2");
kang.heartfull3 = new GameObject("Heart3");
kang.gameOverPanel = new GameObject("GameOverPanel");
kang.shooterPoint = player; // the stand-in keeps no positions under a parent
kang.boomerangProjectile = Place("Boomerang", 0, 0, 0, false);
kang.boomerangProjectile.AddComponent<Rigidbody>();
kang.boomerangProjectile.SetActive(false);

var spawner = Place("SnakeSpawner", 40, 8, 0, false);
var respawn = spawner.AddComponent<EnemyRespawn>();
respawn.respawnPoint = spawner;
respawn.enemy = Place("Snake", 0, 0, 0.5f, true);
respawn.enemy.tag = "Enemy";
respawn.enemy.AddComponent<Animation>();
var attack = respawn.enemy.AddComponent<EnemyAttack>();
attack.isSnake = true;
attack.attackAnimation = "SnakeAttack";
var health = respawn.enemy.AddComponent<EnemyHealth>();
health.enemy = respawn.enemy;
health.enemyHealth = 1;
respawn.enemy.SetActive(false);

Place("Portal", 0, 65, 1, true).AddComponent<Portal>();
Place("dz_Default", 40, 0, 0, false);
var rain = Place("RainArea", 0, 40, 10, true).AddComponent<RandomRain>();
rain.maxChanceOfRain = 100;
rain.RainingSystem = new GameObject("Rain");
rain.RainingSystem.SetActive(false);
var snow = Place("SnowArea", 0, 15, 5, true).AddComponent<ActivateSnow>();
snow.Snow = new GameObject("Snow");
Place("Water", 0, -30, 5, true).tag = "Water";

ui.LoadScene(1); // the main menu's play button

for (string line; (line = Console.ReadLine()) != null;)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length != 2)
	{
		continue;
	}
	Input.held.Clear();
	if (words[0] != "-")
	{
		Input.held.UnionWith(words[0].Split('+').Select(Enum.Parse<KeyCode>));
	}
	for (var frames = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
	{
		Engine.Step(1 / 60f);
	}
	Console.WriteLine($"{line,-16} at {player.transform.position} facing {player.transform.forward}"
		+ $" lifes {kang.lifes} collectables {kang.collectableAmount} anim {player.GetComponent<Animation>().clip}"
		+ $" enemies {GameObject.all.Count(o => o.activeSelf && o.tag == "Enemy")}"
		+ $" boomerangs {GameObject.all.Count(o => o.activeSelf && o.name == "Boomerang")} rain {rain.isRaining}"
		+ $" snow {snow.Snow.activeSelf} paused {ui.pause} over {kang.gameOverPanel.activeSelf}");
}

// An object at (x, 0, z); with a radius it has a sphere collider, the player's a CharacterController.
GameObject Place(string name, float x, float z, float radius, bool isTrigger)
{
	var placed = new GameObject(name);
	placed.transform.position = new Vector3(x, 0, z);
	if (radius > 0)
	{
		var collider = isTrigger ? placed.AddComponent<Collider>() : placed.AddComponent<CharacterController>();
		collider.isTrigger = isTrigger;
		collider.radius = radius;
	}
	return placed;
}
