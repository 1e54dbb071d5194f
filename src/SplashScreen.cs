/*
 * Draws a full-screen splash texture and, through a five-second delayed Invoke started from OnGUI,
 * loads scene index 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
    public Texture splashTexture;
    	
	// Use this for initialization
	public void Start () {

	}    
    public void OnGUI() {
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),splashTexture);
        Invoke("LoadMenueScene",5f);
    }
    
    public void LoadMenueScene() {		
        Application.LoadLevel(1);
    }
}
