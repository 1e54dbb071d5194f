/*
 * Draws a full-screen damage texture that fades after Damage is called, scaling GUI drawing from
 * an 800x480 layout to the screen.
 */
using System;
using UnityEngine;

[Serializable]
public class SelfDamageView : MonoBehaviour
{
	public Texture2D TextureDamage;
	
	private float hitalpha;
	private float native_width;
	private float native_height;
	
	
	public SelfDamageView()
	{
		native_width = 800;
		native_height = 480;
	}
	
	virtual public void Start()
	{
	}
	
	virtual public void Update()
	{
	}
	
	virtual public void Damage()
	{
		if (GetComponent<MouseLock>())
		{
			GetComponent<MouseLock>().Stun(10);
		}
		
		hitalpha = 1;
	}
	
	virtual public void OnGUI()
	{
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;

		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		// Each GUI call moves alpha 1/100 of the way to zero, so after Damage it reads 0.99, then
		// 0.9801, fading gradually.
		hitalpha += (0 - hitalpha) / 100;
		GUI.color = new Color(1, 1, 1, hitalpha);
		if (TextureDamage)
		{
			GUI.DrawTexture(new Rect(0, 0, native_width, native_height), TextureDamage);
		}
	}
}
