/*
 * Tests the enemies that close in and strike. Each test places the player and enemies, runs
 * frames, and checks facing, distance, the clip playing and the player's health. ZombiesAI and
 * StaticSandbagEnemyAI are checked against PlayerProperties.playerHealth, the others against
 * GameController.playerHealth; Play sets these to 10000 and 1000 before each test. The blood
 * overlay flag is the static StaticEnemyAI.isDrawBloodTexture, which StaticEnemyAI2 sets as well.
 */
using UnityEngine;
using Xunit;

public class MeleeEnemyTests : Play
{
	/// <summary>
	/// This is the cosine of the angle between the enemy's forward axis and the way to the player.
	/// It is 1 when the enemy faces the player, so above 0.99 means within about 8 degrees.
	/// </summary>
	static float Facing(Component enemy, Transform player) =>
		Vector3.Dot(enemy.transform.TransformDirection(0, 0, 1), (player.position - enemy.transform.position).normalized);

	[Fact]
	public void ZombieTurnsToThePlayerWalksAtItAndBites()
	{
		Transform player = null;
		ZombiesAI zombie = null, asleep = null;
		Scene("Zombie", () =>
		{
			player = Player("Player", "Player", Vector3.zero);
			zombie = Enemy<ZombiesAI>(new Vector3(10, 0, 0), player);
			// A second zombie 40 units off must stay where it is and not walk.
			asleep = Enemy<ZombiesAI>(new Vector3(0, 0, -40), player);
		});
		Seconds(0.5f);
		Assert.True(Facing(zombie, player) > 0.99f);
		Assert.True(zombie.transform.position.magnitude < 9);
		Assert.True(Playing(zombie, "moveAnim"));
		Assert.Equal(10000, PlayerProperties.playerHealth);

		Seconds(1.5f);
		Assert.True(zombie.transform.position.magnitude <= zombie.attackDist);
		Assert.True(Playing(zombie, "attackAnim"));
		Assert.True(PlayerProperties.playerHealth < 10000);
		OneHitAFifthOfASecond(() => PlayerProperties.playerHealth, 2.5f);
		// Positions are compared as printed text, not as exact floats.
		Assert.Equal(new Vector3(0, 0, -40).ToString(), asleep.transform.position.ToString());
		Assert.False(Playing(asleep, "moveAnim"));
	}

	[Fact]
	public void MeleeEnemiesChaseAndStrikePlayer1AndRaiseTheBloodOverlay()
	{
		Load(1);
		StaticEnemyAI enemy = GameObject.Find("Enemy1").GetComponent<StaticEnemyAI>();
		Transform player = GameObject.Find("Player").transform;
		Seconds(0.5f);
		Assert.True(enemy.transform.position.z < 19);
		Assert.True(Facing(enemy, player) > 0.99f);
		Assert.Null(Shown("Blood"));
		// Waits up to 300 frames for the first hit. One hit takes 0.5, which leaves 999.5.
		for (int i = 0; i < 300 && GameController.playerHealth == 1000; i++)
			host.Step();
		Assert.True(enemy.transform.position.magnitude <= enemy.attackDist);
		Assert.True(Playing(enemy, "attack"));
		Assert.Equal(999.5f, GameController.playerHealth);
		Assert.NotNull(Shown("Blood"));
		// The overlay outlasts the player's move out of reach: it is still shown at 0.2 s and gone
		// by 0.32 s.
		player.position = new Vector3(0, 0, -30);
		Seconds(0.2f);
		Assert.NotNull(Shown("Blood"));
		Seconds(0.12f);
		Assert.Null(Shown("Blood"));
		player.position = Vector3.zero;
		OneHitAFifthOfASecond(() => GameController.playerHealth, 0.5f);

		// Cleared so that the last assertion shows that StaticEnemyAI2 sets it.
		StaticEnemyAI.isDrawBloodTexture = false;
		StaticEnemyAI2 second = null;
		Scene("Melee2", () => second = Enemy<StaticEnemyAI2>(new Vector3(10, 0, 0), Player("Player", "Player1", Vector3.zero)));
		GameController.playerHealth = 1000;
		Seconds(0.5f);
		Assert.True(second.transform.position.magnitude < 9);
		Assert.True(Playing(second, "runAnim"));
		Seconds(1.5f);
		Assert.True(Playing(second, "attackAnim"));
		Assert.True(GameController.playerHealth < 1000);
		OneHitAFifthOfASecond(() => GameController.playerHealth, 0.5f);
		Assert.True(StaticEnemyAI.isDrawBloodTexture);
	}

	[Fact]
	public void SandbagEnemyChasesAndTakes04AHit()
	{
		// Set before the scene, so the 0.4 hits are measured from 100.
		PlayerProperties.playerHealth = 100;
		StaticSandbagEnemyAI enemy = null;
		Scene("Sandbag", () => enemy = Enemy<StaticSandbagEnemyAI>(new Vector3(10, 0, 0), Player("Player", "Player", Vector3.zero)));
		Seconds(0.5f);
		Assert.True(enemy.transform.position.magnitude < 9);
		Assert.True(Playing(enemy, "runAnim"));
		Assert.Equal(100, PlayerProperties.playerHealth);

		Seconds(1.5f);
		Assert.True(Playing(enemy, "attackAnim"));
		Assert.True(PlayerProperties.playerHealth < 100);
		OneHitAFifthOfASecond(() => PlayerProperties.playerHealth, 0.4f);
	}

	[Fact]
	public void EnemiesIdleOnceThePlayerIsDeadAndStayStillWhilePaused()
	{
		ZombiesAI zombie = null;
		StaticEnemyAI2 melee = null;
		Scene("Still", () =>
		{
			Transform player = Player("Player", "Player1", Vector3.zero);
			zombie = Enemy<ZombiesAI>(new Vector3(20, 0, 0), player);
			melee = Enemy<StaticEnemyAI2>(new Vector3(0, 0, 4), player);
		});
		host.Step(5);
		Assert.True(Playing(zombie, "moveAnim") && Playing(melee, "attackAnim"));

		// With both healths at 0, the zombie stops, both enemies go idle and health stays at 0.
		PlayerProperties.playerHealth = GameController.playerHealth = 0;
		Vector3 at = zombie.transform.position;
		Seconds(0.5f);
		Assert.Equal(at.ToString(), zombie.transform.position.ToString());
		Assert.True(Playing(zombie, "idleAnim") && Playing(melee, "idleAnim"));
		Assert.False(Playing(melee, "attackAnim"));
		Assert.Equal(0, GameController.playerHealth);

		PlayerProperties.playerHealth = GameController.playerHealth = 1000;
		host.Step(5);
		// While paused, nothing moves, no checked clip plays and health does not change.
		GameController.isPause = true;
		at = zombie.transform.position;
		float health = GameController.playerHealth;
		Seconds(0.5f);
		Assert.Equal(at.ToString(), zombie.transform.position.ToString());
		Assert.False(Playing(zombie, "moveAnim") || Playing(zombie, "idleAnim") || Playing(melee, "attackAnim") || Playing(melee, "runAnim"));
		Assert.Equal(health, GameController.playerHealth);
	}
}
