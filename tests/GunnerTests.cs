/*
 * Tests the ranged enemies. Each test builds a scene of its own through Scene, with the player
 * from Player and the enemies from Enemy or Soldier. It then runs frames through host.Step or
 * Seconds and checks which clips play, how many shots Shot.fired counted and what is left of the
 * player's health. Shot.fired is a static that outlives each scene, so a test that counts shots
 * over several scenes sets it back to zero before each one. Soldier adds the objects that the
 * soldiers look up by name, and a flame prefab whose copies count in Shot.fired too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GunnerTests : Play
{
	[Fact]
	public void GunnersFireBurstsOf15ThenPause()
	{
		// Every gunner stands 3 units in front of the player. Only the tank has its attackDist set
		// here, and 10 puts those 3 units inside it.
		var gunners = new Func<Transform, MonoBehaviour>[]
		{
			p => Enemy<StaticEnemyAI1>(new Vector3(0, 0, 3), p),
			p => Enemy<SandbagEnemyAI>(new Vector3(0, 0, 3), p),
			p => { MiniTankAI tank = Enemy<MiniTankAI>(new Vector3(0, 0, 3), p); tank.attackDist = 10; return tank; },
			p => Enemy<SniperEnemyAI1>(new Vector3(0, 0, 3), p),
			p => Enemy<SniperLayingEnemyAI>(new Vector3(0, 0, 3), p),
		};
		// 15 shots make 14 gaps, so one burst is 14 dots. The expected text is a burst, a pause
		// and a second burst: 14 + 1 + 14 = 29 characters.
		string burst = new string('.', 14);
		foreach (var gunner in gunners)
		{
			string name = null;
			Shot.fired = 0;
			// The builder keeps the gunner's type name, so a failing assertion names the gunner
			// that broke the pattern.
			Scene("Gunner", () => name = gunner(Player("Player", "Player1", Vector3.zero)).GetType().Name);
			var times = new List<float>();
			// Each frame in which Shot.fired rises adds one Time.time, so a frame that makes two
			// bullets still counts as a single shot.
			for (int frame = 0; frame < 500; frame++)
			{
				int before = Shot.fired;
				host.Step();
				if (Shot.fired > before)
					times.Add(Time.time);
			}
			// Each gap between shots: '.' for 0.2 s, '|' for the pause (2 to 3 s, as the script truncates its end to whole seconds).
			string gaps = string.Concat(times.Zip(times.Skip(1), (a, b) => b - a).Select(g => g >= 0.19f && g < 0.23f ? '.' : g > 2 && g < 3.1f ? '|' : '?'));
			// The gaps are padded to 29 with spaces and then cut to 29. A run that is too short
			// fails on the spaces, and shots after the second burst are not checked.
			Assert.Equal(name + " " + burst + "|" + burst, name + " " + gaps.PadRight(29).Substring(0, 29));
		}
	}

	[Fact]
	public void SniperFiresInItsBandAimsWhenCloserAndStartOldCameraClearsTheFlags()
	{
		Transform player = null;
		SniperEnemyAI sniper = null;
		Scene("Sniper", () =>
		{
			player = Player("PLAYER", "Player1", Vector3.zero);
			sniper = Enemy<SniperEnemyAI>(new Vector3(0, 0, 10), player);
			// With the sniper 10 units away, an out-range of 5 and an attackDist of 20 put the
			// player inside the band in which it fires.
			sniper.sniperOutRange = 5;
			sniper.attackDist = 20;
		});
		Seconds(1);
		Assert.True(Playing(sniper, "attackAnim"));
		Assert.True(GameController.playerHealth < 1000);
		// Each sniper hit takes 0.3 from GameController.playerHealth.
		OneHitAFifthOfASecond(() => GameController.playerHealth, 0.3f);

		// At z 7 the player is 3 units away, under sniperOutRange 5, so the sniper should aim and
		// not shoot.
		player.position = new Vector3(0, 0, 7);
		host.Step();
		// Health is read after one frame at the new spot; from then on, no hit may land.
		float health = GameController.playerHealth;
		Seconds(0.5f);
		Assert.True(Playing(sniper, "pointingGunAnim"));
		Assert.Equal(health, GameController.playerHealth);

		// Aiming leaves the static isCameraChange set. StartOldCamera must clear it and also
		// enemiesStop, which is set here by hand.
		Assert.True(SniperEnemyAI.isCameraChange);
		SniperEnemyAI.enemiesStop = true;
		sniper.StartOldCamera();
		Assert.False(SniperEnemyAI.isCameraChange);
		Assert.False(SniperEnemyAI.enemiesStop);
	}

	[Fact]
	public void SoldiersWalkClimbRunAndFire()
	{
		SoldierAI walker = null;
		Scene("SoldierAI", () =>
		{
			walker = Soldier<SoldierAI>(new Vector3(0, 0, 5));
			walker.gameObject.AddComponent<NavMeshAgent>();
			walker.targetPoint = new GameObject("targetPoint").transform;
			// targetPoint lies well past where the walker should stop.
			walker.targetPoint.position = new Vector3(0, 0, 30);
		});
		Seconds(0.5f);
		Assert.True(walker.transform.position.z > 6);
		Assert.True(Playing(walker, "moveAnim"));
		Assert.Equal(0, Shot.fired);
		Seconds(1.5f);
		// By 2 s the walker stands between z 10 and 10.1, short of targetPoint. Its forward axis
		// is +x, which from near (0, 0, 10) points at the VEHICLE_SUV object at (20, 0, 10).
		Assert.InRange(walker.transform.position.z, 10, 10.1f);
		Assert.True((walker.transform.rotation * new Vector3(0, 0, 1)).x > 0.99f);
		Assert.True(Playing(walker, "attackAnim"));
		Assert.True(Shot.fired > 0);

		// attackDist below 20 and the player at 17: a range of 20 written in the script would fire here.
		Shot.fired = 0;
		SoldierAI1 shooter = null;
		Scene("SoldierAI1", () =>
		{
			shooter = Soldier<SoldierAI1>(new Vector3(0, 0, 17));
			shooter.attackDist = 15;
		});
		Seconds(1);
		Assert.False(Playing(shooter, "attackAnim"));
		Assert.Equal(0, Shot.fired);
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 7);
		// Two frames after the player moves 10 units away, within attackDist 15, exactly one shot
		// has been fired.
		host.Step(2);
		Assert.True(Playing(shooter, "attackAnim"));
		Assert.Equal(1, Shot.fired);

		// The player above: the climb rises past it and out of attackDist, and the run to player2 never comes back within attackDist of it.
		Shot.fired = 0;
		StairSoldierAI climber = null;
		Scene("StairSoldierAI", () =>
		{
			// The climber starts 2 units down, with player2 3.04 up and 15 ahead. attackDist 3 and
			// runDistance 4 bound where the run should stop.
			climber = Soldier<StairSoldierAI>(new Vector3(0, -2, 0));
			climber.attackDist = 3;
			climber.runDistance = 4;
			climber.player2 = new GameObject("player2").transform;
			climber.player2.position = new Vector3(0, 3.04f, 15);
		});
		Seconds(0.1f);
		Assert.True(climber.climbUp);
		Assert.True(climber.transform.position.y > -1.8f);
		Seconds(1.5f);
		Assert.False(climber.climbUp);
		Assert.True(Playing(climber, "runAnim"));
		Assert.True(climber.transform.position.z > 1);
		Assert.Equal(0, Shot.fired);
		Seconds(2.6f);
		Assert.True(Playing(climber, "attackAnim"));
		Assert.True(Shot.fired > 0);
		// The run ends with the climber attacking from between attackDist and runDistance.
		Assert.InRange(Vector3.Distance(climber.transform.position, climber.player2.position), 3, 4);
	}

	[Fact]
	public void SniperFiresOnlyBetweenOutRangeAndActivationDistance()
	{
		SniperEnemyAI sniper = null;
		Scene("Sniper", () =>
		{
			sniper = Enemy<SniperEnemyAI>(new Vector3(0, 0, 40), Player("PLAYER", "Player1", Vector3.zero));
			// An attackDist of 50 alone would cover the 40 units between them, yet the test
			// expects no attack and full health at this distance.
			sniper.attackDist = 50;
		});
		Seconds(1);
		Assert.False(Playing(sniper, "attackAnim"));
		Assert.Equal(1000, GameController.playerHealth);
	}

	[Fact]
	public void SniperFreezesItsBodyWhileItsDyingOnBackClipPlays()
	{
		SniperEnemyAI sniper = null;
		Scene("Sniper", () => sniper = Enemy<SniperEnemyAI>(new Vector3(0, 0, 10), Player("PLAYER", "Player1", Vector3.zero)));
		Rigidbody body = sniper.GetComponent<Rigidbody>();
		Assert.False(body.constraints.HasFlag(RigidbodyConstraints.FreezePosition));
		// The body has no FreezePosition before the clip starts, and it must have it one frame
		// after dyingOnBackAnim plays.
		sniper.GetComponent<Animation>().Play("dyingOnBackAnim");
		host.Step();
		Assert.True(body.constraints.HasFlag(RigidbodyConstraints.FreezePosition));
	}

	[Fact]
	public void DyingGunnersNeitherShootNorStrike()
	{
		var gunners = new Func<Transform, MonoBehaviour>[]
		{
			p => Enemy<SniperEnemyAI>(new Vector3(0, 0, 3), p),
			p => Enemy<SniperEnemyAI1>(new Vector3(0, 0, 3), p),
			p => Enemy<SandbagEnemyAI>(new Vector3(0, 0, 3), p),
		};
		foreach (var gunner in gunners)
		{
			Scene("Dying", () =>
			{
				new GameObject("PLAYER");
				Animation clips = gunner(Player("Player", "Player1", Vector3.zero)).GetComponent<Animation>();
				// Enemy gives every clip a length of 1, so a clip played once could end within the
				// one-second wait. Looping keeps the enemy in its dying state throughout.
				clips["Daying_on_belt"].wrapMode = WrapMode.Loop;
				clips.Play("Daying_on_belt");
			});
			Seconds(1);
			Assert.Equal(0, Shot.fired);
			Assert.Equal(1000, GameController.playerHealth);
		}
	}

	[Fact]
	public void GunnersFireAlongTheModelThatAimsAtThePlayer()
	{
		Scene("Aim", () =>
		{
			SniperEnemyAI1 sniper = Enemy<SniperEnemyAI1>(new Vector3(3, 0, 0), Player("Player", "Player1", Vector3.zero));
			// The model is an object of its own, placed where the sniper is. Enemy sets every
			// other Transform field to the sniper's own transform, so only the model can give the
			// shot its direction.
			sniper.model = new GameObject("Model").AddComponent<Animation>().transform;
			sniper.model.position = sniper.transform.position;
		});
		Seconds(0.1f);
		// The player lies toward -x from the sniper at x 3, so the bullet must travel with a
		// negative x velocity.
		Assert.True(GameObject.Find("EnemyBullet(Clone)").GetComponent<Rigidbody>().velocity.x < -1);
	}

	[Fact]
	public void AnAttackStartsOneSparkNotOneAFrame()
	{
		var gunners = new Func<Transform, MonoBehaviour>[]
		{
			p => Enemy<StaticEnemyAI1>(new Vector3(0, 0, 3), p),
			p => Enemy<StaticSandbagEnemyAI>(new Vector3(0, 0, 3), p),
		};
		foreach (var gunner in gunners)
		{
			MonoBehaviour enemy = null;
			Scene("Spark", () => enemy = gunner(Player("Player", "Player", Vector3.zero)));
			Seconds(1.5f);
			Assert.True(Playing(enemy, "attackAnim"));
			// Enemy fills each public GameObject field with an active object named after it. After
			// 1.5 s of attacking, no flame(Clone) may be left.
			Assert.Null(GameObject.Find("flame(Clone)"));
		}
	}

	/// <summary>A soldier with the objects that the soldiers look up by name, its flame prefab counting the flames it spawns.</summary>
	static T Soldier<T>(Vector3 position) where T : MonoBehaviour
	{
		Transform player = Player("Player", "Player1", Vector3.zero);
		new GameObject("Capsule");
		new GameObject("VEHICLE_SUV").transform.position = new Vector3(20, 0, 10);
		new GameObject("EnemyFireSound").AddComponent<AudioSource>();
		T soldier = Enemy<T>(position, player);
		GameObject flame = new GameObject("flame");
		flame.AddComponent<Shot>();
		flame.SetActive(false);
		// Replaces the object that Enemy put in the flame field with this inactive prefab.
		// GetField returns null when T has no public field named flame, and then this line throws.
		typeof(T).GetField("flame").SetValue(soldier, flame);
		return soldier;
	}
}
