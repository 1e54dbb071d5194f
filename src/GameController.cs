/*
 * Runs one level's HUD and menus with Unity's immediate-mode GUI. Start resets the static flags,
 * score and health, and sizes the health bar from the screen height. Update saves the best score
 * and the level-cleared flags to PlayerPrefs and toggles pause on Escape. OnGUI draws the health
 * bar and score, plus whichever pause, game-over or level-complete overlays apply. Pause and game
 * over freeze play by setting Time.timeScale to 0 and turning off the AudioSource, and every menu
 * button sets the time scale back to 1 and turns the AudioSource back on. kill sets check and
 * unlock once no enemies remain.
 */
using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour 
{
	public float currentHealth;
	private	int btnHealthX;
	private	int btnHealthY;
	private	int btnHealthWidth;
	private	int btnHealthHeight;
	public	Texture clockBG;
	public	Texture clockFG;
	[System.NonSerialized]
	public static float playerHealth;
	[System.NonSerialized]
	public static bool isPause;
	[System.NonSerialized]
	public static bool isPlayerDestroyed;
	public Texture texBG;
	public Texture pauseHeader, pauseFooter;
	public Texture gameOverHeader,gameOverFooter;
	public Texture Level_CompleteHeader,Level_CompleteFooter;
	[System.NonSerialized]
	public static int Score;
	
	public int BestScore;
	public Texture Blood;
	public GUISkin guiSkin;
	public GameObject Disable_Control;
	public bool unlock;
	public bool check;
	public int EnemiesLeft;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// These three ad keys reset to 0 at each level start; OnGUI sets each one to 1 at most
		// once per instance, guarded by the isDeathAds, isPauseAds and isLevelClrAds flags.
		PlayerPrefs.SetInt("gameover_ads",0);
		PlayerPrefs.SetInt("level_ads1",0);
		PlayerPrefs.SetInt("Pause_ads",0);
		Disable_Control.SetActive(true);
		isPlayerDestroyed = false;
		Time.timeScale = 1;
		Score = 0;
		isPause = false;
		playerHealth = 1000;
		currentHealth = 1000;
		BestScore = PlayerPrefs.GetInt("BestScore");
		// All four health-bar values scale with the screen height only; at a height of 1080 they
		// come to width 358, height 46, x 183 and y 70.
		btnHealthWidth = (int)(Screen.height * 0.332f);
		btnHealthHeight = (int)(Screen.height * 0.043f);
		btnHealthX = (int)(Screen.height * 0.17f);
		btnHealthY = (int)(Screen.height *  0.065f);
		EnemiesLeft = GameObject.FindGameObjectsWithTag("Enemy").Length;
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// The best score is written and saved in any frame where the score has passed it.
		if ( Score > BestScore )
		{
			BestScore = Score;
			PlayerPrefs.SetInt("BestScore",BestScore);
			PlayerPrefs.Save();
		}
		
		// Escape only toggles pause while the player is alive; pausing freezes time and turns off
		// this object's AudioSource.
		if (Input.GetKeyDown(KeyCode.Escape) && playerHealth > 0) 
		{
			isPause = !isPause;
			if (isPause == true) 
			{
				Time.timeScale = 0;
				GetComponent<AudioSource>().enabled = false;
			} 
			else 
			{
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
			}
		}
	
		// Once unlock is set, the current scene's cleared key is written and saved every frame;
		// scenes with other names save no key.
		if (Application.loadedLevelName == "ZombieNad_1" && unlock == true)
		{
			PlayerPrefs.SetInt("level1_clr",1);
			PlayerPrefs.Save();
		}
		if (Application.loadedLevelName == "ZombieNad_2" && unlock == true)
		{
			PlayerPrefs.SetInt("level2_clr",1);
			PlayerPrefs.Save();
		}
		if (Application.loadedLevelName == "ZombieNad_3" && unlock == true)
		{
			PlayerPrefs.SetInt("level3_clr",1);
			PlayerPrefs.Save();
		}
		if (Application.loadedLevelName == "ZombieNad_4" && unlock == true)
		{
			PlayerPrefs.SetInt("level4_clr",1);
			PlayerPrefs.Save();
		}
		
	}
	/// <summary>
	/// Called through Invoke 0.3 seconds after the blood overlay is drawn, to clear the flag that
	/// shows it.
	/// </summary>
	public virtual void delayIt()
	{
		StaticEnemyAI.isDrawBloodTexture = false;
	}
	public virtual void kill()
	{
		// One is subtracted because the enemy being killed is still counted; with one Enemy-tagged
		// object left, EnemiesLeft becomes 0 and the level counts as complete.
		EnemiesLeft = GameObject.FindGameObjectsWithTag("Enemy").Length - 1;
		if (EnemiesLeft <= 0)
		{
			check = true;
			unlock = true;
		}
	}
	private bool isDeathAds = true;
	private bool isPauseAds = true;
	private bool isLevelClrAds = true;
	
	public virtual void OnGUI () 
	{
		GUI.skin = guiSkin;
		// The score font scales with the screen width; a width of 1920 gives size 48.
		guiSkin.customStyles[0].fontSize = Screen.width / 40;
		
		if (StaticEnemyAI.isDrawBloodTexture)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Blood);
			// OnGUI can run more than once per frame, so several delayIt calls may be queued; each
			// one only clears the flag.
			Invoke("delayIt", 0.3f);
		}
		if (isPause != true && playerHealth > 0 && !check)
		{
			float currentHealthBar;
			// The bar width is health out of 1000 times btnHealthWidth, divided by 1.23; at 500
			// health with a width of 358 it comes to about 145.5 pixels.
			if (playerHealth == 1000)
				currentHealthBar = currentHealth / 1000 * btnHealthWidth / 1.23f;
			else
			{
				currentHealth = playerHealth;
				currentHealthBar = currentHealth / 1000 * btnHealthWidth / 1.23f;
				
			}
			// The foreground is drawn before clockBG, so the background texture is layered on top
			// of it. The height works out to minus 0.6 times btnHealthHeight.
			GUI.DrawTexture(new Rect(Screen.height * 0.21f, btnHealthY + btnHealthY * 0.55f, currentHealthBar ,btnHealthHeight - btnHealthHeight * 1.6f),clockFG); //clock red
			GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight),clockBG);
			
			// The on-screen pause button freezes play the same way Escape does, and raises
			// Pause_ads only the first time it is pressed.
			if (GUI.Button(new Rect (Screen.width * 0.03f, Screen.height * 0.047f, Screen.height * 0.09f, Screen.height * 0.09f), "", guiSkin.customStyles[1]))
			{
				if (isPauseAds == true)
				{
					PlayerPrefs.SetInt("Pause_ads",1);
					isPauseAds = false;
				}
				isPause = true;
				GetComponent<AudioSource>().enabled = false;
				Time.timeScale = 0;
			}
			GUI.Label (new Rect(Screen.height * 0.03f , Screen.height * 0.16f , Screen.height * 0.3f , Screen.height * 0.2f), "Score: " + Score, guiSkin.customStyles[0]);
	
			// The best-score label reads the stored PlayerPrefs value, not the BestScore field.
			GUI.Label (new Rect(Screen.height * 0.03f , Screen.height * 0.21f , Screen.height * 0.2f , Screen.height * 0.2f), "BestScore : " + PlayerPrefs.GetInt("BestScore"), guiSkin.customStyles[0]);
	
		}
		// While paused, Disable_Control is hidden and RadarScript.check is held false; Resume
		// restores both.
		if (isPause) 
		{
			Disable_Control.SetActive(false);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texBG);
			GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0 ,Screen.width * 1 , Screen.height * 0.32f), pauseHeader);
			GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0.7f ,Screen.width * 1 , Screen.height * 0.32f), pauseFooter);
			RadarScript.check = false;
			
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.3f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[2]))
			{
				AudioListener.volume = 1;
				isPause = false;
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				Disable_Control.SetActive(true);
				RadarScript.check = true;
			}
	
					
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.46f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[3]))
			{
				AudioListener.volume = 1; 
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				isPause = false;
				// Restart reloads the current scene by its build index.
				Application.LoadLevel(Application.loadedLevel);
				RadarScript.check = true;
			}
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.62f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[4]))
			{
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				isPause = false;
				Application.LoadLevel(0);
				RadarScript.check = true;
			}
	
		}
		
		// This branch runs on every OnGUI call while health is at 0 or below, so the time freeze
		// and the overlay are reapplied each time.
		if (playerHealth <= 0)
		{
			if (isDeathAds == true)
			{
				PlayerPrefs.SetInt("gameover_ads",1);
				isDeathAds = false;
			}
			RadarScript.check = false;
			Time.timeScale = 0;
			GetComponent<AudioSource>().enabled = false;
				
				if ( Score > BestScore )
				{
					BestScore = Score;
					PlayerPrefs.SetInt("BestScore",BestScore);
					PlayerPrefs.Save();
				}
				isPlayerDestroyed = true;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texBG);
				Disable_Control.SetActive(false);
				GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0 ,Screen.width * 1 , Screen.height * 0.32f), gameOverHeader);
				GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0.7f ,Screen.width * 1 , Screen.height * 0.32f), gameOverFooter);
				if (GUI.Button(new Rect(Screen.width * 0.4f , Screen.height * 0.38f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[3]))
				{	
					Time.timeScale = 1;
					GetComponent<AudioSource>().enabled = true;
					RadarScript.check = true;
					isPause = false;
					Application.LoadLevel(Application.loadedLevel);
					Disable_Control.SetActive(true);
				}
				
				if ((GUI.Button(new Rect(Screen.width * 0.4f , Screen.height * 0.56f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[4])))
				{
					Time.timeScale = 1;
					GetComponent<AudioSource>().enabled = true;
					RadarScript.check = true;
					Application.LoadLevel(0);
				}
		}
		
		// Unlike pause and game over, the level-complete overlay leaves Time.timeScale unchanged.
		if (check)
		{
			if (isLevelClrAds == true)
			{
				PlayerPrefs.SetInt("level_ads1",1);
				isLevelClrAds = false;
			}
			RadarScript.check = false;
			GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0 ,Screen.width * 1 , Screen.height * 0.32f), Level_CompleteHeader);
			GUI.DrawTexture(new Rect(Screen.width * 0 , Screen.height * 0.7f ,Screen.width * 1 , Screen.height * 0.32f), Level_CompleteFooter);
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.3f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[5]))
			{
				RadarScript.check = true;
				// Next loads the scene whose build index follows the current one.
				Application.LoadLevel(Application.loadedLevel+1);
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				isPause = false;
			}
	
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.46f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[3]))
			{
				AudioListener.volume = 1;
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				isPause = false;
				Application.LoadLevel(Application.loadedLevel);
				RadarScript.check = true;
			}
			if (GUI.Button(new Rect(Screen.width * 0.42f , Screen.height * 0.62f , Screen.width * 0.22f , Screen.height * 0.14f), "", guiSkin.customStyles[4]))
			{
				Time.timeScale = 1;
				GetComponent<AudioSource>().enabled = true;
				isPause = false;
				Application.LoadLevel(0);
				RadarScript.check = true;
			}
		}
	}
	public virtual void DrawPauseDialog()
	{
		
	}
}
