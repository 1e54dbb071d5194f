using UnityEngine;
using System;

[System.Serializable]
[ExecuteInEditMode]
public class playerDamagTexture : MonoBehaviour 
{

	public AudioClip painSound;
	public AudioClip die;	
    public GUISkin mySkin;     
	GameObject radar;	
	public Texture2D damageTexture;	
	private float time = 0; 	// To track the time of the transition
    private float alpha; // For managing color value
        // Screen information
    float native_width = 800;
    float native_height = 480; 

	public void Start () 
    {     
        alpha = 0; 
	}
	    	
    public void Update()
    {		
        if(time > 0) // If time is ongoing
            {      
                time -= Time.deltaTime; // i.e time = time - Time.deltaTime
            }
        // While the player is under fire the texture shows again and fades over a second
        else if(MIniTanksBulletCollision.isDrawBloodTexture)
            time = 1;
        // Setting the colour value
        alpha = time;
    }

	public void OnGUI()
	{        
        // Set the skin
        GUI.skin = mySkin;
        
        // GUI is laid out for 800x480 and scaled to the screen; at 1600x960 both factors are 2.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;      
               
        GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (rx,ry,1));		
        GUI.color = new Color(1f, 1f, 1f, alpha);   
        
		if(MIniTanksBulletCollision.isDrawBloodTexture)
		{			
        	GUI.DrawTexture (new Rect (0, 0, native_width, native_height), damageTexture);			
			print("Drawing tex");
		}
	}
}
