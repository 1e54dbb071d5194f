/*
 * Tests the example's levels and HUD. Load starts one of the example's scenes, host.Step and
 * Seconds run frames, and Fire presses Fire1. Shown and Click read and press what the last frame
 * drew. Score, health and pause are statics on GameController that the tests set directly.
 * PlayerPrefs holds what must last, and Restart makes a new host that reads it again from the
 * settings file.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Looked up on each use, because every load replaces the scene that holds it.
	/// </summary>
	static GameController Game() => (GameController)Object.FindObjectOfType(typeof(GameController));

	void Fire(int frames)
	{
		// Fire1 counts as pressed in the next frame only; the remaining frames let the bullet fly.
		host.PressButton("Fire1");
		host.Step(frames);
	}

	[Fact]
	public void HudShowsHealthScoreAndKeepsTheBest()
	{
		Load(1);
		// This is clockFG's width at full health. At 500 of 1000 it must be half, checked to one
		// decimal place.
		float full = Shown("clockFG").rect.width;
		GameController.playerHealth = 500;
		GameController.Score = 7;
		host.Step();
		Assert.Equal(full / 2, Shown("clockFG").rect.width, 1);
		Assert.NotNull(Shown("Score: 7"));
		Assert.NotNull(Shown("BestScore : 7"));
		// Restart reads the settings file again, so 7 here means the game saved the best score and
		// did not only set it.
		Restart();
		Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void ALowerScoreNeverOverwritesTheSavedBest()
	{
		// Set in memory before the level loads. A score of 3 must replace it neither on screen nor
		// in the settings.
		PlayerPrefs.SetInt("BestScore", 7);
		Load(1);
		GameController.Score = 3;
		host.Step();
		Assert.NotNull(Shown("BestScore : 7"));
		Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void PauseStopsTheGameAndItsButtonsResumeRestartAndLeave()
	{
		Load(1);
		AudioSource music = Game().GetComponent<AudioSource>();
		host.PressKey(KeyCode.Escape);
		host.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.enabled);
		// Pausing removes the Disable_Control object, and resuming brings it back.
		Assert.Null(GameObject.Find("Disable_Control"));
		Assert.NotNull(Shown("pauseHeader"));
		Click("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.enabled);
		Assert.NotNull(GameObject.Find("Disable_Control"));
		Assert.Null(Shown("pauseHeader"));

		GameController.Score = 5;
		Click("pause");
		Assert.Equal(0, Time.timeScale);
		// Restart from the pause menu zeroes the score and puts the time scale back to 1.
		Click("restart");
		Assert.Equal(0, GameController.Score);
		Assert.Equal(1, Time.timeScale);
		Click("pause");
		Click("mainMenu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PauseOnlyWhileThePlayerIsAlive()
	{
		Load(1);
		GameController.playerHealth = 0;
		// With health at 0, Escape must not pause.
		host.PressKey(KeyCode.Escape);
		host.Step();
		Assert.False(GameController.isPause);
		Assert.Null(Shown("pauseHeader"));
	}

	[Fact]
	public void GameOverOffersRestartAndMainMenu()
	{
		Load(1);
		GameController.playerHealth = 0;
		host.Step();
		Assert.NotNull(Shown("gameOverHeader"));
		Assert.Equal(0, Time.timeScale);
		Click("restart");
		// Restart after game over loads level 1 again, which shows the HUD instead of the header.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Shown("gameOverHeader"));
		Assert.NotNull(Shown("clockFG"));
		GameController.playerHealth = 0;
		host.Step();
		Click("mainMenu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void KillOnTheLastEnemyCompletesTheLevel()
	{
		Load(1);
		// kill() while Enemy2 still exists leaves the level open. Enemy2 is then destroyed, and a
		// frame runs before the second kill().
		Game().kill();
		host.Step();
		Assert.Null(Shown("Level_CompleteHeader"));
		Object.Destroy(GameObject.Find("Enemy2"));
		host.Step();
		Game().kill();
		host.Step();
		Assert.NotNull(Shown("Level_CompleteHeader"));
		// Completing level 1 stores level1_clr as 1, and next loads ZombieNad_2.
		Assert.Equal(1, PlayerPrefs.GetInt("level1_clr"));
		Click("next");
		Assert.Equal("ZombieNad_2", Application.loadedLevelName);
		Assert.Null(Shown("Level_CompleteHeader"));
	}

	[Fact]
	public void TheLevelClearFlagIsOnlyForTheFourZombieNadScenes()
	{
		// Scenes.Level builds a level under the name Bonus at index 9. It completes like the
		// others but sets none of level1_clr to level4_clr.
		Scene("Bonus", Scenes.Level);
		Object.Destroy(GameObject.Find("Enemy2"));
		host.Step();
		Game().kill();
		host.Step(2);
		Assert.NotNull(Shown("Level_CompleteHeader"));
		for (int level = 1; level <= 4; level++)
			Assert.Equal(0, PlayerPrefs.GetInt("level" + level + "_clr"));
	}

	[Fact]
	public void ABulletDropsAnEnemyAndScores()
	{
		Load(1);
		GameObject enemy = GameObject.Find("Enemy1");
		Fire(1);
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 0);
		host.Step(20);
		Assert.False(bullet);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("fallBack"));
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		// Each enemy is worth 2 points, and one of the two is left.
		Assert.Equal(2, GameController.Score);
		Assert.Equal(1, Game().EnemiesLeft);
		// The fallen enemy is still there at 1.9 s and gone by 2.1 s.
		Seconds(1.9f);
		Assert.True(enemy);
		Seconds(0.2f);
		Assert.False(enemy);
	}

	[Fact]
	public void TheLastTwoEnemiesShotWithinTwoSecondsCompleteTheLevel()
	{
		Load(1);
		Fire(20);
		// Enemy1 stays in the scene while it falls, so it is moved to (5, 0, 20) before the second
		// burst; 4 points means both enemies were hit.
		GameObject.Find("Enemy1").transform.position = new Vector3(5, 0, 20);
		Fire(40);
		Assert.Equal(4, GameController.Score);
		Assert.NotNull(Shown("Level_CompleteHeader"));
	}

	[Fact]
	public void ABulletThatTouchesNoEnemyScoresNothingAndIsRemoved()
	{
		Load(1);
		// A wall at z 5 that is not tagged Enemy takes the bullets, with no blood and no score.
		Scenes.Body("Wall", "Untagged", new Vector3(0, 0, 5), 0.5f, 2);
		Fire(10);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Assert.Null(GameObject.Find("Blood(Clone)"));
		Assert.Equal(0, GameController.Score);

		Object.Destroy(GameObject.Find("Wall"));
		Object.Destroy(GameObject.Find("Enemy1"));
		Object.Destroy(GameObject.Find("Enemy2"));
		Fire(1);
		// With nothing to hit, a bullet still exists at 19.9 s and is gone by 20.1 s.
		Seconds(19.9f);
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Seconds(0.2f);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void EnemiesPatrolUntilThePlayerComesNearOrFires()
	{
		Load(1);
		Transform player = GameObject.Find("Player").transform;
		GameObject first = GameObject.Find("Enemy1"), second = GameObject.Find("Enemy2");
		// Far from the player, both enemies patrol with StaticEnemyAI off, and Enemy1 patrols
		// beyond z 21.
		player.position = new Vector3(0, 0, -200);
		host.Step(50);
		foreach (GameObject enemy in new[] { first, second })
		{
			Assert.False(enemy.GetComponent<StaticEnemyAI>().enabled);
			Assert.True(enemy.GetComponent<PatrolBehavior>().enabled);
		}
		Assert.True(first.transform.position.z > 21);
		// Coming near switches Enemy1 to StaticEnemyAI, and leaving switches it back, each within
		// one frame.
		player.position = Vector3.zero;
		host.Step();
		Assert.True(first.GetComponent<StaticEnemyAI>().enabled);
		Assert.False(first.GetComponent<PatrolBehavior>().enabled);
		player.position = new Vector3(0, 0, -200);
		host.Step();
		Assert.False(first.GetComponent<StaticEnemyAI>().enabled);
		Assert.True(first.GetComponent<PatrolBehavior>().enabled);

		Assert.False(second.GetComponent<StaticEnemyAI>().enabled);
		// Firing wakes Enemy2 even though the player is far off. Loading the level again puts it
		// back on patrol.
		Fire(1);
		Assert.True(second.GetComponent<StaticEnemyAI>().enabled);
		Assert.False(second.GetComponent<PatrolBehavior>().enabled);
		Load(1);
		Assert.False(GameObject.Find("Enemy2").GetComponent<StaticEnemyAI>().enabled);
	}
}
