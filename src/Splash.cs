/*
 * Draws a full-screen splash texture on every GUI pass, and loads scene index 1 once a flag set by
 * a two-second delayed Invoke turns true.
 */
using UnityEngine;
using System;
[System.Serializable]
public class Splash : MonoBehaviour 
{
    public Texture splashTexture;
    bool waitSplash;
    	
	public void Start () 
    {
         Invoke("WaitToLoadNewScene",2f);
	}    
  
    public void OnGUI() 
    {
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),splashTexture);  
        if(waitSplash) 
           Application.LoadLevel(1);
    
    }
    
    public void WaitToLoadNewScene() 
    {
        waitSplash = true;
    }
}
