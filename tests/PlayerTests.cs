/*
 * Checks the player's components through the Play harness: each test builds objects inside a Scene
 * callback, advances time with Seconds or host.Step, and then checks static flags, drawn textures,
 * PlayerPrefs values and which objects GameObject.Find still sees. Properties and
 * WalkIntoHealthBox are setups that more than one test reuses. Static fields such as
 * PlayerProperties.playerHealth and Joystick.isPlayerMoveActive carry state beyond a single
 * object, so tests set them before they assert on them.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
	/// <summary>The player with its properties, its two guns and the breathing animation, as the level holds them.</summary>
	PlayerProperties Properties()
	{
		// Set only inside the Scene callback, so it is null until Scene has run that callback.
		PlayerProperties properties = null;
		Scene("Player", () =>
		{
			Animation breath = new GameObject("BreathAnim").AddComponent<Animation>();
			// Both breathing clips loop so they keep playing across the steps the tests take.
			breath["BreathSimple"].wrapMode = breath["IdleBreath"].wrapMode = WrapMode.Loop;
			GameObject player = Scenes.Body("Player", "Player", Vector3.zero, 0.5f, 2);
			properties = player.AddComponent<PlayerProperties>();
			properties.SPlayerRotation = player.AddComponent<PlayerFire1>();
			properties.GunTT = new GameObject("GunTT");
			properties.GunMachine = new GameObject("GunMachine");
			// GunMachine starts inactive; GameObject.Find skips inactive objects, which lets the
			// gun test tell which gun loadPlayerProperties switched on.
			properties.GunMachine.SetActive(false);
		});
		return properties;
	}

	/// <summary>A health box ahead of the player, and a body of that tag walking into it.</summary>
	void WalkIntoHealthBox(string tag)
	{
		// Starting at 10 rather than 10000 makes a restore visible and shows that an ignored
		// pickup changed nothing.
		PlayerProperties.playerHealth = 10;
		Scene("Pickup", () =>
		{
			GameObject box = Scenes.Body("HealthBox", "Untagged", new Vector3(0, 0, 5), 0.5f, 1);
			// As a trigger, the box reports the walker's overlap instead of stopping it.
			box.GetComponent<Collider>().isTrigger = true;
			box.AddComponent<PlayerHealthBox>();
			// At 5 units a second from the origin, the walker reaches the box at z 5 within the
			// one second that Seconds(1) waits.
			Scenes.Body("Walker", tag, Vector3.zero, 0.5f, 2).AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		});
		Seconds(1);
	}

	[Fact]
	public void EnemyBulletReachingThePlayerDrawsTheDamageTexture()
	{
		Scene("Bullet", () =>
		{
			Player("Player", "Player", Vector3.zero);
			new GameObject("HUD").AddComponent<playerDamagTexture>().damageTexture = Scenes.Art("damage");
			GameObject bullet = Scenes.Body("EnemyBullet", "Untagged", new Vector3(0, 0, 10), 0.1f, 0.2f);
			bullet.GetComponent<Collider>().isTrigger = true;
			// At 20 units a second from z 10, the bullet has moved about 4 units by 0.2 s and has
			// not yet hit; by 0.6 s it has gone 12 units, past the player at the origin.
			bullet.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -20);
			bullet.AddComponent<MIniTanksBulletCollision>();
		});
		Seconds(0.2f);
		Assert.False(MIniTanksBulletCollision.isDrawBloodTexture);
		Assert.Null(Shown("damage"));
		Seconds(0.4f);
		Assert.True(MIniTanksBulletCollision.isDrawBloodTexture);
		// 800 by 480 is the screen size the host starts with, as the full-screen texture test also
		// shows.
		Assert.Equal(new Rect(0, 0, 800, 480).ToString(), Shown("damage").rect.ToString());
		Assert.True(Shown("damage").color.a > 0);
	}

	[Fact]
	public void PlayerTouchingTheHealthBoxRestoresHealthAndHidesTheBox()
	{
		WalkIntoHealthBox("Player");
		Assert.Equal(10000, PlayerProperties.playerHealth);
		Assert.Null(GameObject.Find("HealthBox"));
	}

	[Fact]
	public void PlayerStartsWithItsCountersBreathesWithTheMovementFlagAndResets()
	{
		PlayerProperties p = Properties();
		Assert.Equal(new[] { 30, 0, 0 }, new[] { p.playerAmmos, p.playerArmorPower, p.playerGernadesHave });
		Assert.Equal(10000, PlayerProperties.playerHealth);
		Animation breath = GameObject.Find("BreathAnim").GetComponent<Animation>();
		Assert.True(breath.IsPlaying("IdleBreath"));

		Joystick.isPlayerMoveActive = true;
		// One step lets the breathing react to the static movement flag.
		host.Step();
		Assert.True(breath.IsPlaying("BreathSimple"));
		Assert.False(breath.IsPlaying("IdleBreath"));
		Assert.Equal(4, breath["BreathSimple"].speed);
		Joystick.isPlayerMoveActive = false;
		host.Step();
		Assert.True(breath.IsPlaying("IdleBreath"));
		Assert.False(breath.IsPlaying("BreathSimple"));

		p.playerAmmos = 3;
		p.playerArmorPower = 5;
		p.playerGernadesHave = 2;
		PlayerProperties.playerHealth = 7;
		// Reset must restore the static health as well as the instance counters.
		p.resetPlayerProperties();
		Assert.Equal(new[] { 30, 0, 0 }, new[] { p.playerAmmos, p.playerArmorPower, p.playerGernadesHave });
		Assert.Equal(10000, PlayerProperties.playerHealth);
	}

	[Fact]
	public void DamageShowsTheFadingTextureAndStunsMouseLock()
	{
		SelfDamageView view = null;
		Scene("Damage", () =>
		{
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<MouseLock>();
			view = camera.AddComponent<SelfDamageView>();
			view.TextureDamage = Scenes.Art("damage");
		});
		// Before any damage the texture is fully transparent.
		Assert.Equal(0, Shown("damage").color.a);
		view.Damage();
		// Damage sets the stun on MouseLock at once, before any step.
		Assert.Equal(10, view.GetComponent<MouseLock>().stun);
		host.Step();
		float first = Shown("damage").color.a;
		Assert.True(first > 0.9f, "alpha " + first);
		host.Step();
		Assert.True(Shown("damage").color.a < first);
		Assert.Equal(new Rect(0, 0, 800, 480).ToString(), Shown("damage").rect.ToString());

		// Damage on an object without MouseLock must not throw; the test fails only if it does.
		new GameObject("No MouseLock").AddComponent<SelfDamageView>().Damage();
	}

	[Fact]
	public void FullScreenTextureCoversTheScreenAlsoAfterASizeChange()
	{
		GUITexture picture = null;
		Scene("Picture", () =>
		{
			picture = new GameObject("Picture").AddComponent<GUITexture>();
			// A centred 128-pixel inset, which FullScreenTexture replaces with the whole screen.
			picture.pixelInset = new Rect(-64, -64, 128, 128);
			picture.gameObject.AddComponent<FullScreenTexture>();
		});
		Assert.Equal(new Rect(0, 0, 800, 480).ToString(), picture.pixelInset.ToString());
		host.SetScreen(1024, 600);
		host.Step();
		Assert.Equal(new Rect(0, 0, 1024, 600).ToString(), picture.pixelInset.ToString());
	}

	[Fact]
	public void PickupIgnoresOtherTags()
	{
		WalkIntoHealthBox("Enemy");
		Assert.Contains("object colliding is:      Enemy", log.ToString());
		Assert.Equal(10, PlayerProperties.playerHealth);
		Assert.NotNull(GameObject.Find("HealthBox"));
	}

	[Fact]
	public void LoadPlayerPropertiesPicksTheGunFromSelectedGun()
	{
		PlayerProperties p = Properties();
		p.GunTT.SetActive(false);
		// SelectedGun 2 gives SelWeapon 1 with GunTT active; 1 gives SelWeapon 2 with GunMachine
		// active and GunTT hidden.
		PlayerPrefs.SetInt("SelectedGun", 2);
		p.loadPlayerProperties();
		Assert.Equal(1, p.SPlayerRotation.SelWeapon);
		Assert.NotNull(GameObject.Find("GunTT"));

		PlayerPrefs.SetInt("SelectedGun", 1);
		p.loadPlayerProperties();
		Assert.Equal(2, p.SPlayerRotation.SelWeapon);
		Assert.NotNull(GameObject.Find("GunMachine"));
		Assert.Null(GameObject.Find("GunTT"));

		Restart();
		p = Properties();
		// After the first Restart the test expects SelectedGun 0; once loadPlayerProperties has
		// run on it, the next Restart reads 1.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedGun"));
		p.loadPlayerProperties();
		Assert.Equal(2, p.SPlayerRotation.SelWeapon);
		Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
	}
}
