using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Counts the bullets that the enemies fire.</summary>
public class Shot : MonoBehaviour
{
	public static int fired;

	void Awake()
	{
		fired++;
	}
}

/// <summary>
/// Each test plays the host: a fresh engine with the example's scenes, its settings in a file of its own,
/// the log kept, and the scripts' statics as a new run has them.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter log = new StringWriter();
	protected Host host;

	protected Play()
	{
		Console.SetError(log);
		Restart();
		GameController.isPause = false;
		GameController.playerHealth = 1000;
		PlayerProperties.playerHealth = 10000;
		StaticEnemyAI.isDrawBloodTexture = false;
		MIniTanksBulletCollision.isDrawBloodTexture = false;
		SniperEnemyAI.enemiesStop = false;
		Joystick.isPlayerMoveActive = false;
		Shot.fired = 0;
	}

	/// <summary>A new run: the settings are read again from the file.</summary>
	protected void Restart()
	{
		host = new Host(prefs);
		Scenes.AddTo(host);
	}

	public void Dispose() => File.Delete(prefs);

	/// <summary>Loads one of the example's scenes and runs its first frame.</summary>
	protected void Load(int index)
	{
		host.LoadLevel(index);
		host.Step();
	}

	/// <summary>Makes a scene of the test's own and runs its first frame.</summary>
	protected void Scene(string name, Action makeObjects)
	{
		host.AddScene(9, name, makeObjects);
		Load(9);
	}

	protected Drawn Shown(string what) => host.drawn.FirstOrDefault(d => d.what == what);

	/// <summary>Clicks the middle of the button that the last frame showed, and runs the frame that shows what it did.</summary>
	protected void Click(string button)
	{
		Rect r = Shown(button).rect;
		host.Click(r.x + r.width / 2, r.y + r.height / 2);
		host.Step(3);
	}

	protected void Seconds(float seconds) => host.Step((int)Math.Round(seconds / Host.FrameTime));

	protected static Transform Player(string name, string tag, Vector3 position)
	{
		Transform player = Scenes.Body(name, tag, position, 0.5f, 2).transform;
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = position;
		return player;
	}

	/// <summary>
	/// An enemy with the script T, its fields filled as a scene would hold them: a clip for each clip
	/// field, named after it; the player for player, playerForDist, checkHitByEnemy and target; a bullet
	/// prefab for bullet; its own transform for the other transforms; a new object for each object field.
	/// </summary>
	protected static T Enemy<T>(Vector3 position, Transform player) where T : MonoBehaviour
	{
		GameObject enemy = Scenes.Body(typeof(T).Name, "Enemy", position, 0.5f, 2);
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<AudioSource>();
		Animation animation = enemy.AddComponent<Animation>();
		T ai = enemy.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(AnimationClip))
			{
				AnimationClip clip = new AnimationClip { name = field.Name, length = 1 };
				animation.AddClip(clip, clip.name);
				field.SetValue(ai, clip);
			}
			else if (field.FieldType == typeof(Transform))
				field.SetValue(ai, field.Name == "bullet" ? Bullet().transform : new[] { "player", "playerForDist", "checkHitByEnemy", "target" }.Contains(field.Name) ? player : enemy.transform);
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(ai, new GameObject(field.Name));
		}
		return ai;
	}

	/// <summary>An enemy's bullet prefab, kept inactive as the scene holds it.</summary>
	protected static GameObject Bullet()
	{
		GameObject bullet = Scenes.Body("EnemyBullet", "Untagged", Vector3.zero, 0.1f, 0.2f);
		bullet.GetComponent<Collider>().isTrigger = true;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Shot>();
		bullet.SetActive(false);
		return bullet;
	}

	/// <summary>Waits for the player's next hit, then checks that the one after it comes a fifth of a second later and takes hit.</summary>
	protected void OneHitAFifthOfASecond(Func<float> health, float hit)
	{
		float before = health();
		for (int i = 0; i < 300 && health() == before; i++)
			host.Step();
		before = health();
		host.Step(9);
		Assert.Equal(before, health());
		host.Step(2);
		Assert.Equal(hit, before - health(), 2);
	}

	protected static bool Playing(Component ai, string clip) => ai.GetComponent<Animation>().IsPlaying(clip);
}
