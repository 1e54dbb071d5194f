/*
 * Tests the splash screens and the main menu. Each scene is loaded, frames run, and Shown and
 * Click work on what the last frame drew. Settings that must outlive a run are checked after
 * Application.Quit, which saves them, and Restart, which reads the file again.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SplashShowsThePictureThenLoadsScene1AfterItsDelay()
	{
		Scene("Splash", () => new GameObject("Splash").AddComponent<Splash>().splashTexture = Scenes.Art("splash"));
		Assert.Equal(new Rect(0, 0, 800, 480).ToString(), Shown("splash").rect.ToString());
		Seconds(1.98f);
		// The level stays at 9 until about 2 s, then scene 1 loads. SplashScreen below waits about
		// 5 s instead.
		Assert.Equal(9, Application.loadedLevel);
		Seconds(0.04f);
		Assert.Equal(1, Application.loadedLevel);

		Scene("SplashScreen", () => new GameObject("Splash").AddComponent<SplashScreen>().splashTexture = Scenes.Art("splash"));
		Assert.NotNull(Shown("splash"));
		Seconds(4.98f);
		Assert.Equal(9, Application.loadedLevel);
		Seconds(0.04f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MusicAndSoundTogglesAreKeptBetweenRuns()
	{
		Load(0);
		// A first run writes Music On as True and shows the musicOff object.
		Assert.Equal("True", PlayerPrefs.GetString("Music On"));
		Assert.NotNull(GameObject.Find("musicOff"));
		Click("musicOn");
		Click("soundOn");
		Assert.Equal("False", PlayerPrefs.GetString("Music On"));
		Assert.Equal("False", PlayerPrefs.GetString("Sound Status"));
		Assert.Null(GameObject.Find("musicOff"));
		// Quit saves the settings that Restart then reads back.
		Application.Quit();

		Restart();
		Load(0);
		Assert.Equal("False", PlayerPrefs.GetString("Music On"));
		Assert.Null(GameObject.Find("musicOff"));
		Assert.NotNull(Shown("musicOff"));
		Assert.NotNull(Shown("soundOff"));
		Click("musicOff");
		Assert.Equal("True", PlayerPrefs.GetString("Music On"));
		Assert.NotNull(GameObject.Find("musicOff"));
	}

	[Fact]
	public void MenuStartsTheGameShowsHelpSharesAndAsksBeforeQuitting()
	{
		Load(0);
		Click("help");
		Assert.NotNull(Shown("helpText"));
		host.Step(10);
		Assert.NotNull(Shown("helpText"));
		// Help stays up until Space is pressed; two frames later the menu is back.
		host.PressKey(KeyCode.Space);
		host.Step(2);
		Assert.Null(Shown("helpText"));
		Assert.NotNull(Shown("start"));

		Click("share");
		// OpenURL only logs the address, so the share shows up in the captured log.
		Assert.Contains("OpenURL http://www.facebook.com/sharer.php", log.ToString());

		host.PressKey(KeyCode.Escape);
		host.Step();
		Assert.Null(Shown("start"));
		Click("no");
		Assert.NotNull(Shown("start"));
		host.PressKey(KeyCode.Escape);
		host.Step();
		// Yes, after Escape, ends the host's loop through Application.Quit.
		Click("yes");
		Assert.True(host.quit);

		Restart();
		Load(0);
		// HideBanner1 is 0 in a new run. Start sets it to 1 and loads ZombieNad_1.
		Assert.Equal(0, PlayerPrefs.GetInt("HideBanner1"));
		Click("start");
		Assert.Equal(1, PlayerPrefs.GetInt("HideBanner1"));
		Assert.Equal("ZombieNad_1", Application.loadedLevelName);
	}
}
