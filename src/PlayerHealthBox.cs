/*
 * A one-use health pickup: a trigger contact from an object tagged Player, Capsule, MainCamera or
 * Untagged hides this object and sets the static player health to 10000.
 */
using UnityEngine;
[System.Serializable]
public class PlayerHealthBox : MonoBehaviour {
	public PlayerProperties SPlayerProperties;

	// Update is called once per frame
	public void Update () {
	
	}

	public void OnTriggerEnter(Collider collision)
	{		
		print("object colliding is:      "+collision.gameObject.tag	)	;
		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Capsule" || collision.gameObject.tag == "MainCamera" || collision.gameObject.tag == "Untagged")
		{						
			gameObject.SetActive(false);
			print("Health increased");
			PlayerProperties.playerHealth = 10000;				
		}
	}
}
