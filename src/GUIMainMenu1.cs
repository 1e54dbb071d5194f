using UnityEngine;

[System.Serializable]
 public  class GUIMainMenu1 : MonoBehaviour
{
	
	private bool isMainMenu;
	private bool isGamePlay;
	private bool isMainMenuHelp;
	private bool isQuit;
	public Texture2D ExitHeader;
	public Texture2D ExitFooter;
	public Texture2D helpText;
	public GUISkin mySkin;
	
	private AudioSource[] allAudioSources;
	public  GameObject musicOff;

	// FUNCTION TO COLLECT ALL AUDIO SOURCES IN THE SCENE
	public virtual void  Awake ()
	{
		 // SNAPSHOT TAKEN ONCE AT AWAKE, SO AUDIO SOURCES CREATED LATER ARE NOT IN THIS ARRAY.
		 allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
	}
	// END OF FUNCTION TO COLLECT ALL AUDIO SOURCES

	// FUNCTION TO ENABLE AND DISABLE BOTH MUSIC AND SOUND ON MAIN MENU BEGINING
	public virtual void  Start ()
	{
		// HIDEBANNER1 IS 0 WHILE ON THE MENU AND SET TO 1 ONLY WHEN THE GAME IS STARTED.
		PlayerPrefs.SetInt ("HideBanner1", (0));

		// IF SOUND IS OFF, THEN KEEP IT OFF
		if (PlayerPrefs.GetString("Sound Status") == "False")
		{
			PlayerPrefs.SetString("Sound Status", "False");
			PlayerPrefs.Save();
		}
		// ELSE, TURN SOUND ON THROUGHOUT THE GAME
		else
		{
			PlayerPrefs.SetString("Sound Status", "True");
			PlayerPrefs.Save();
		}
		
		// IF MUSIC IS OFF, THEN KEEP IT OFF
		if (PlayerPrefs.GetString("Music On") == "False")
		{
			PlayerPrefs.SetString("Music On", "False");
			PlayerPrefs.Save();
			// MUSICOFF IS ACTIVE ONLY WHILE MUSIC IS ON, IN START AND IN THE MENU TOGGLES ALIKE.
			musicOff.SetActive(false);
		}
		// ELSE, TURN MUSIC ON THROUGHOUT THE GAME
		else
		{
			PlayerPrefs.SetString("Music On", "True");
			PlayerPrefs.Save();
			musicOff.SetActive(true);
		}
		isMainMenu = true;
	}
	// END OF FUNCTION TO ENABLE AND DISABLE BOTH MUSIC AND SOUND ON MAIN MENU BEGINING

	// FUNCTION TO TOGGLE THE EXIT DIALOG WHEN BACK BUTTON IS PRESSED
	public virtual void  Update ()
	{
		// THE ANDROID BACK KEY ARRIVES AS ESCAPE. A SECOND PRESS CLOSES THE EXIT DIALOG AGAIN.
		if (Input.GetKeyDown(KeyCode.Escape))
			 isQuit = !isQuit;
	}
	// END OF FUNCTION TO TOGGLE THE EXIT DIALOG WHEN BACK BUTTON IS PRESSED

	// MAIN LOOP FUNCTION TO DISPLAY ALL BUTTONS, PRESSING THEM WILL TAKE YOU TO TARGETED TASK
	public virtual void  OnGUI ()
	{
		GUI.skin = mySkin;
		// WHILE THE EXIT DIALOG IS UP, NEITHER THE MENU NOR THE HELP SCREEN IS DRAWN.
		if (!isQuit)
		{
			if (isMainMenu)
			{
				
				// READ ON EVERY ONGUI CALL, SO THE BUTTON SWAPS STYLE RIGHT AFTER A CLICK. THE
				// SKIN MUST DEFINE CUSTOM STYLES 1 TO 10.
				string musicStatus = PlayerPrefs.GetString("Music On");
				if (musicStatus == "True")
				{
					// BUTON TO TURN MUSIC OFF
					  if (GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.08f,Screen.width * 0.06f,Screen.height * 0.1f),"",mySkin.customStyles[5]))
					{
						PlayerPrefs.SetString("Music On", "False");
						musicOff.SetActive(false);
					}
				}
				else 
				{
					// BUTON TO TURN MUSIC ON
					  if (GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.08f,Screen.width * 0.06f,Screen.height * 0.1f),"",mySkin.customStyles[6]))
					{
						PlayerPrefs.SetString("Music On", "True");
						musicOff.SetActive(true);
					}
				}
					
				string soundStatus = PlayerPrefs.GetString("Sound Status");
				if (soundStatus == "True")
				{
					// BUTON TO TURN SOUND OFF
					  if (GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.20f,Screen.width * 0.06f,Screen.height * 0.1f),"",mySkin.customStyles[7]))
						PlayerPrefs.SetString("Sound Status", "False");
				}
				else
				{
					// BUTON TO TURN SOUND ON
					 if (GUI.Button(new Rect(Screen.width * 0.92f,Screen.height * 0.20f,Screen.width * 0.06f,Screen.height * 0.1f),"",mySkin.customStyles[8]))
						PlayerPrefs.SetString("Sound Status", "True");
				}


				// BUTTON TO START GAME
				  if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height *0.14f), "", mySkin.customStyles[1]))
				{
					// SET BEFORE LOADING SCENE 1 SO THAT SCENE READS 1.
					PlayerPrefs.SetInt ("HideBanner1", (1));
					Application.LoadLevel(1);
				}
				// END OF BUTTON TO START GAME
				
				// BUTTON TO GO TO HELP SCREEN
				  if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.height *0.14f), "", mySkin.customStyles[3]))
				{
					isMainMenuHelp = true;
					isMainMenu = false;
				}
				// END OF BUTTON TO GO TO HELP SCREEN  

				// FACEBOOK BUTTON
				  if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height *0.14f), "", mySkin.customStyles[2]))
				{
					Application.OpenURL("http://www.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.zombieshooter");
				}
			}
			
			if (isMainMenuHelp)
			{
				print("Help ---");
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpText);
				// ANY KEY, MOUSE BUTTON OR TOUCH RETURNS TO THE MENU.
				if( Input.anyKeyDown )
				{
					isMainMenuHelp = false;
					isMainMenu = true;
				}			
			}
		}
		else
		{
			// EXIT DIALOG
			
			GUI.DrawTexture(new Rect(Screen.width*0.27f, Screen.height*0.15f, Screen.width*0.45f, Screen.height*0.2f), ExitHeader);
			
			GUI.DrawTexture(new Rect(Screen.width*0, Screen.height*0.7f, Screen.width*1, Screen.height*0.32f), ExitFooter);
				
			  if (GUI.Button(new Rect(Screen.width * 0.2f,Screen.height * 0.5f,Screen.width * 0.25f,Screen.height * 0.15f),"",mySkin.customStyles[9]))
				Application.Quit();
			
			  if (GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.5f,Screen.width * 0.25f,Screen.height * 0.15f),"",mySkin.customStyles[10]))
				isQuit = false;
		}	
	}
}
