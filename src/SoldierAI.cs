/*
 * Moves a soldier with a NavMeshAgent toward targetPoint while the player is within attackDist,
 * and attacks once the player is at or beyond that distance. In the attack state it disables the
 * agent, turns to face the scene object named "VEHICLE_SUV" and calls Attack every frame. Attack
 * spawns a short-lived flame at posGo unless the attack clip or a dying clip is playing, and
 * raycasts toward checkHitByEnemy. Start must run before Update, because it saves localSpeed in
 * tempspeed and sets the clip wrap modes.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierAI : MonoBehaviour
{
	public float attackDist = 10;

	public Transform player;

	public Transform target;

	public Transform checkHitByEnemy;

	public AnimationClip moveAnim;

	public AnimationClip attackAnim;

	public AnimationClip idleAnim;

	public AudioClip zombieFootStep;

	public AudioClip zombieAttack1;

	public AudioClip zombieAttack2;

	public Transform model;

	private float tempspeed;

	public float localSpeed = 0.8f;

	public NavMeshAgent agent;

	public Transform targetPoint;

	public GameObject flame;

	public GameObject rocketPostion;

	public Transform posGo;

	private float nextFire = 0.0f;

	private float fireRate = 1;

	private float bulletSpeed = 10f;

	private int stopMiniTankFireing;

	private int countBullets;

	private bool isMachineFire;

	public virtual void Start()
	{
		// tempspeed keeps the configured speed so Update can restore it after setting localSpeed
		// to 0 while attacking.
		tempspeed = localSpeed;

		model.GetComponent<Animation>()[moveAnim.name].wrapMode = WrapMode.Loop;
		// With WrapMode.Once the attack clip stops by itself, so the IsPlaying check in Attack
		// turns false again and the next flame can spawn.
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Once;
	}

	public virtual void Update()
	{
		// The agent is fetched every frame, which replaces any agent assigned in the inspector.
		agent = this.GetComponent<NavMeshAgent>();
		print("animation playing" + model.GetComponent<Animation>().IsPlaying("Die_knocked_backward"));
		if (model.GetComponent<Animation>().IsPlaying("Die_knocked_backward")) {
			agent.enabled = false;
		}
		// Both distance tests compare the model with the player, so at exactly attackDist this
		// walking branch and the attack branch below both run in the same frame.
		if (Vector3.Distance (model.position, player.position) <= attackDist) {
			if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_squat")) {
				model.GetComponent<Animation>().Stop(moveAnim.name);
			}
			else {
				agent.SetDestination (targetPoint.position);
				model.GetComponent<Animation>().Play(moveAnim.name);
				model.GetComponent<Animation>().CrossFade(moveAnim.name, 0.2f);
			}
		} else {

			// At this range the attack branch further down disables the agent, so after the first
			// such frame this call is skipped.
			if (agent.enabled)
				agent.SetDestination (targetPoint.position);
			model.GetComponent<Animation>().Play(moveAnim.name);
			model.GetComponent<Animation>().CrossFade(moveAnim.name, 0.2f);
			model.GetComponent<Animation>().Stop(attackAnim.name);
		}
		if (Vector3.Distance (model.position, player.position) >= attackDist) {
			agent.enabled = false;
			print("hai na");

			// The vehicle is looked up by name every frame, and the same transform becomes
			// checkHitByEnemy, the aim point of Attack's raycast.
			target = GameObject.Find ("VEHICLE_SUV").transform;

			Vector3 relativePos = (target.position - transform.position);
			// Doubling relativePos leaves the direction unchanged, and zeroing x and z below keeps
			// only the turn about the vertical axis.
			Quaternion rotation = Quaternion.LookRotation (relativePos * 2);
			checkHitByEnemy = GameObject.Find ("VEHICLE_SUV").transform;
			rotation.x = 0;
			rotation.z = 0;
			transform.rotation = rotation;

			localSpeed = 0;
			Attack ();
		} else {
			print("ruk oye");
		    agent.enabled = true;
			// Layer -1 puts the attack clip below the walk clip on the default layer 0, so walking
			// takes priority.
			model.GetComponent<Animation>()[attackAnim.name].layer = -1;
			localSpeed = tempspeed;
		}


	}

	public virtual void Attack()
	{

		GameObject fire = null;
		if (!model.GetComponent<Animation>().IsPlaying(attackAnim.name) && !model.GetComponent<Animation>().IsPlaying("Daying_on_belt") && !model.GetComponent<Animation>().IsPlaying("MRG_Daying_squat") && !model.GetComponent<Animation>().IsPlaying("Daying_squat"))
		{                  //attack anim is playing or not
			// The flame is destroyed 0.07 seconds after it spawns; fire stays null on frames where
			// a blocking clip is playing.
			fire = Instantiate(flame, posGo.transform.position, posGo.transform.rotation) as GameObject;
		}
		Destroy(fire, 0.07f);
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;         //sets attackAnim to have a higher layer priority so it plays above other animations
		model.GetComponent<Animation>().Play(attackAnim.name);
		// This cross-fade uses the Animation on this object, not on model.
		this.GetComponent<Animation>().CrossFade(idleAnim.name, 0.2f);
		model.GetComponent<Animation>().Stop(idleAnim.name);
		Vector3 dir = checkHitByEnemy.transform.position - transform.position;
		RaycastHit hit;
		int randomNumber = UnityEngine.Random.Range(0, 5);

		// The ray starts at the soldier's pivot; a hit draws debug lines and prints the collider's
		// tag.
		if (Physics.Raycast(transform.position, dir, out hit))

		{
			Vector3 incommingVec = hit.point - transform.position;
			Vector3 reflectVec = Vector3.Reflect(incommingVec, hit.normal);

			Debug.DrawLine(transform.position, hit.point, Color.red);
			Debug.DrawRay(hit.point, reflectVec, Color.red);
			print(hit.collider.tag);
			if (hit.collider.tag == "Player")
			{
			}
		}
	}

	public virtual void EnemySound()
	{

		// Unmutes the AudioSource on the scene object named "EnemyFireSound"; nothing in this
		// class calls it.
		GameObject.Find("EnemyFireSound").GetComponent<AudioSource>().mute = false;


	}

	public virtual void Main()
	{
	}
}
