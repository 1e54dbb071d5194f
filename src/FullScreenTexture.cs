using UnityEngine;
[System.Serializable]
public class FullScreenTexture : MonoBehaviour {

	// Use this for initialization
	public void Start () {	
	
	}
	
	// Update is called once per frame
	public void Update () {
	
		Vector3 position = transform.position;
		position.x = 0;
		position.y = 0;
		transform.position = position;
		
		// Rect is a struct, so the inset is copied, edited and assigned back; redoing it every
		// frame follows screen size changes.
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.x = 0;
		inset.y = 0;

		inset.width = Screen.width;
		inset.height = Screen.height;
		GetComponent<GUITexture>().pixelInset = inset;
	}
}
