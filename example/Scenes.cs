/*
 * Registers three scenes with the host and builds their objects in code when each loads. Menu
 * builds scene 0, and Level builds both level scenes, so those two start identical. Level wires up
 * a player body, a camera, inactive blood and bullet templates that the gun copies, a game
 * controller whose textures are set by field name, and two enemies built by Enemy. The first enemy
 * is handed to EnemyScriptActiveDeactive; the second starts with its AI disabled under
 * CodeActivation. Art, Skin, Body and Clip are small builders that the scene methods share.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes, made in code with the values that the scene files would hold; the art is blank placeholders.
/// </summary>
public static class Scenes
{
	public static void AddTo(Host host)
	{
		host.AddScene(0, "Menu", Menu);
		host.AddScene(1, "ZombieNad_1", Level);
		host.AddScene(2, "ZombieNad_2", Level);
	}

	public static Texture2D Art(string name) => new Texture2D { name = name };

	/// <summary>
	/// Each name becomes one custom style, kept in the given order in customStyles.
	/// </summary>
	public static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

	static void Menu()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		GUIMainMenu1 gui = menu.AddComponent<GUIMainMenu1>();
		gui.mySkin = Skin("label", "start", "share", "help", "unused", "musicOn", "musicOff", "soundOn", "soundOff", "yes", "no");
		gui.ExitHeader = Art("ExitHeader");
		gui.ExitFooter = Art("ExitFooter");
		gui.helpText = Art("helpText");
		gui.musicOff = new GameObject("musicOff");
	}

	public static GameObject Body(string name, string tag, Vector3 position, float radius, float height)
	{
		// In the stub's physics the capsule is bounded by a sphere of radius max(radius, height /
		// 2), so the player's 0.5 by 2 capsule counts as radius 1.
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = position;
		CapsuleCollider shape = o.AddComponent<CapsuleCollider>();
		shape.radius = radius;
		shape.height = height;
		return o;
	}

	public static void Level()
	{
		Transform player = Body("Player", "Player1", Vector3.zero, 0.5f, 2).transform;
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

		GameObject blood = new GameObject("Blood");
		// Inactive objects get no messages and take no part in physics, so blood and bullet sit
		// still as templates; the copies that Instantiate makes start active.
		blood.SetActive(false);
		GameObject bullet = Body("Bullet", "Untagged", Vector3.zero, 0.1f, 0.2f);
		// The physics step reports only pairs where one side is a trigger and one side has a
		// Rigidbody; this bullet meets both conditions by itself.
		bullet.GetComponent<Collider>().isTrigger = true;
		bullet.AddComponent<Rigidbody>().useGravity = false;
		bullet.AddComponent<BulletJS>().bloodPrefab = blood;
		bullet.SetActive(false);
		GameObject gun = new GameObject("Gun");
		// At z 1.5 a new bullet, with bounding radius 0.1, starts clear of the player's radius-1
		// sphere at the origin, since 1.5 > 1 + 0.1.
		gun.transform.position = new Vector3(0, 0, 1.5f);
		gun.AddComponent<GunJS>().bullet = bullet.GetComponent<BulletJS>();

		GameObject control = new GameObject("GameController");
		control.AddComponent<AudioSource>();
		GameController game = control.AddComponent<GameController>();
		game.guiSkin = Skin("score", "pause", "resume", "restart", "mainMenu", "next");
		game.Disable_Control = new GameObject("Disable_Control");
		// GetField returns null for a name that is not a public field of GameController, and
		// SetValue on that null then throws.
		foreach (string name in new[] { "clockBG", "clockFG", "texBG", "pauseHeader", "pauseFooter", "gameOverHeader", "gameOverFooter", "Level_CompleteHeader", "Level_CompleteFooter", "Blood" })
			typeof(GameController).GetField(name).SetValue(game, Art(name));

		StaticEnemyAI first = Enemy("Enemy1", 20, player, game);
		EnemyScriptActiveDeactive switcher = first.gameObject.AddComponent<EnemyScriptActiveDeactive>();
		switcher.patrolScript = first.GetComponent<PatrolBehavior>();
		switcher.AIscript = first;
		switcher.player = player;
		switcher.enemy = first.transform;

		StaticEnemyAI second = Enemy("Enemy2", 30, player, game);
		second.enabled = false;
		CodeActivation activation = second.gameObject.AddComponent<CodeActivation>();
		activation.patrolScript = second.GetComponent<PatrolBehavior>();
		activation.AIscript = second;
		activation.walkAnim = second.runAnim;
		activation.enemy = second.transform;
		activation.player = player;
	}

	static AnimationClip Clip(Animation animation, string name, float length)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		animation.AddClip(clip, name);
		return clip;
	}

	/// <summary>An enemy on the player's line of fire, patrolling between two waypoints behind it.</summary>
	public static StaticEnemyAI Enemy(string name, float distance, Transform player, GameController game)
	{
		GameObject enemy = Body(name, "Enemy", new Vector3(0, 0, distance), 0.5f, 2);
		enemy.AddComponent<Rigidbody>();
		Animation animation = enemy.AddComponent<Animation>();
		Clip(animation, "fallBack", 1.5f);
		PatrolBehavior patrol = enemy.AddComponent<PatrolBehavior>();
		// The waypoints sit at distance and distance + 4 on z, so Enemy1, at 20, patrols between z
		// 20 and 24.
		patrol.waypoints = new[] { 0, 4 }.Select(d => new GameObject("Waypoint") { transform = { position = new Vector3(0, 0, distance + d) } }.transform).ToArray();
		StaticEnemyAI ai = enemy.AddComponent<StaticEnemyAI>();
		ai.runAnim = Clip(animation, "run", 0.8f);
		ai.idleAnim = Clip(animation, "idle", 1);
		ai.attackAnim = Clip(animation, "attack", 1);
		ai.player = ai.playerForDist = ai.checkHitByEnemy = player;
		ai.model = ai.enemyForDist = enemy.transform;
		ai.PlayerPropertiesVar = game;
		return ai;
	}
}
