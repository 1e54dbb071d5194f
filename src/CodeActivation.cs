/*
 * Each frame, once the player is within ZombiActivation of the enemy or GunJS.ShootBool is set,
 * turns off patrolling, turns on the AI script and plays the walk clip.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CodeActivation : MonoBehaviour
{

	public PatrolBehavior patrolScript;

	public StaticEnemyAI AIscript;

	public AnimationClip walkAnim;
	public Transform enemy;
	public Transform player;
	
	
	
	public float ZombiActivation = 10;


	public void Start ()
	{
	 // Looping is set once here so the walk clip keeps repeating after Update plays it.
	 enemy.GetComponent<Animation>()[walkAnim.name].wrapMode = UnityEngine.WrapMode.Loop;
	}


   public void Update ()
   {

   if ( Vector3.Distance(player.position, enemy.position) <= ZombiActivation || GunJS.ShootBool == true)
	{
	
	   patrolScript.enabled = false;
	   AIscript.enabled = true;
      enemy.GetComponent<Animation>().Play(walkAnim.name);
	
	}
	
	
	}
}
