/*
 * Tracks the player's ammo, armor, grenades and a static health value, resetting them on Start or
 * on request. Each frame it plays a breathing animation on "BreathAnim" based on whether the
 * player is moving. That state comes from FPSInputController in the macOS editor and from Joystick
 * elsewhere.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProperties : MonoBehaviour
{
	public PlayerFire1 SPlayerRotation;
	public GUISkin guiSkin;
	public GameObject GunTT;
	public GameObject GunMachine;
	public GameObject RL;
	public int playerAmmos;
	public int playerArmorPower;
	public int playerGernadesHave;
	[NonSerialized]
	public static float playerHealth;
	
	virtual public void Start()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 10000;
		
	}
	
	virtual public void Update()
	{
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			if (FPSInputController.isPlayerMoveActive)
			{
				GameObject.Find("BreathAnim").GetComponent<Animation>().Play("BreathSimple");
				GameObject.Find("BreathAnim").GetComponent<Animation>()["BreathSimple"].speed = 4;
			}
			else
			{
				GameObject.Find("BreathAnim").GetComponent<Animation>().Play("IdleBreath");
			}
		}
		else if (Joystick.isPlayerMoveActive)
		{
			print("true");
			GameObject.Find("BreathAnim").GetComponent<Animation>().Play("BreathSimple");
			GameObject.Find("BreathAnim").GetComponent<Animation>()["BreathSimple"].speed = 4;
		}
		else
		{
			print("false");
			GameObject.Find("BreathAnim").GetComponent<Animation>().Play("IdleBreath");
		}
	}
	
	virtual public void resetPlayerProperties()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 10000;
	}
	
	virtual public void savePlayerProperties()
	{
		print("savePlayerProperties");
	}

	virtual public void loadPlayerProperties()
	{
		// A saved 2 selects weapon index 1, and a saved 1 selects index 2. Any other value,
		// including the 0 returned for a missing key, selects index 2 and saves 1.
		if (PlayerPrefs.GetInt("SelectedGun") == 2)
		{
			SPlayerRotation.SelWeapon = 1;
			GunTT.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("SelectedGun") == 1)
		{
			SPlayerRotation.SelWeapon = 2;
			GunMachine.SetActive(true);
			GunTT.SetActive(false);
		}
		else
		{
			SPlayerRotation.SelWeapon = 2;
			PlayerPrefs.SetInt("SelectedGun", 1);
			PlayerPrefs.Save();
		}
	}
}
