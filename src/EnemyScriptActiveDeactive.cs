using UnityEngine;

[System.Serializable]
public class EnemyScriptActiveDeactive : MonoBehaviour {

	public PatrolBehavior patrolScript; // Reference to the PatrolBehavior script
	public StaticEnemyAI AIscript; // Reference to the StaticEnemyAI script 
	public Transform player; // Reference to the player
	public Transform enemy; // Reference to the enemy


	// Use this for initialization
	public virtual void Start () {
		// Patrol starts active and the attack behaviour starts inactive.
		patrolScript.enabled = true;
		AIscript.enabled = false;
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// The attack behaviour is active while the player is inside the activation distance or a
		// death clip is playing. Otherwise patrol takes over again.
		if((Vector3.Distance(enemy.position, player.position) < StaticEnemyAI.enemyActivationDistance)|| 
		   GetComponent<Animation>().IsPlaying("Daying_on_belt")|| GetComponent<Animation>().IsPlaying("Daying_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back"))  
		{
			
			patrolScript.enabled = false;
			AIscript.enabled = true;
			
			
		}
		
		else
		{
			
			patrolScript.enabled = true;
			AIscript.enabled = false;
		}	
		
	}
}
