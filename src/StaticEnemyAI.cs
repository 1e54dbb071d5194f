/*
 * Makes a ground enemy chase the player with its Rigidbody once it is within
 * enemyActivationDistance, then stand and attack inside attackDist, cutting
 * GameController.playerHealth on raycast hits. Update checks states in priority order: the shared
 * SniperEnemyAI.enemiesStop flag, GameController.isPause, player death, and then range. Each state
 * sets the Rigidbody constraints to match. While a hit-reaction clip ("hit1", "hit2", "fallBack",
 * "fallToFace") plays, chasing stops and the body is held in place. The static flags
 * isZombieHitPlayer and isDrawBloodTexture are shared by every instance.
 */
using System;
using UnityEngine;

[Serializable]
public class StaticEnemyAI : MonoBehaviour
{
	/// <summary>
	/// Static, so one value applies to all enemies and it is not shown in the inspector; it is
	/// compared with the distance between playerForDist and enemyForDist.
	/// </summary>
	[NonSerialized]
	public static int enemyActivationDistance = 100;

	public AnimationClip runAnim;

	public AnimationClip idleAnim;

	public AnimationClip attackAnim;

	private float nextFire = 0.0f;

	/// <summary>
	/// With 0.2 seconds, a player standing in the ray loses at most 5 hits of 0.5, that is 2.5
	/// health each second.
	/// </summary>
	private float fireRate = 0.2f;

	private float bulletSpeed = 10f;

	private int stopMiniTankFireing;

	private int countBullets;

	private bool isMachineFire;

	public Transform player;

	public Transform model;

	private Transform _me;

	public Transform enemyForDist;

	public Transform playerForDist;

	public Transform checkHitByEnemy;

	private float tempspeed;

	public float localSpeed = 5f;

	public float attackDist = 5;

	private float time;

	private float alpha;

	private bool isZombieHit;

	private bool isZombieRun;

	[NonSerialized]
	public static bool isZombieHitPlayer;

	[NonSerialized]
	public static bool isDrawBloodTexture;

	public GameController PlayerPropertiesVar;

	public virtual void Start()
	{
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		tempspeed = localSpeed;

		// _me caches the transform for Update's attack-range test, so Update relies on Start
		// having run.
		if (!_me)
		{
			_me = transform;
		}

		// The attack clip loops, so it keeps playing until Update stops it when the player leaves
		// attackDist or hit reactions play.
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
	}

	public virtual void Update()
	{
		// The order of these tests sets priority: the global stop overrides pause, pause overrides
		// player death, and death overrides the range checks.
		if (SniperEnemyAI.enemiesStop)
		{
			// X and Z position and X and Y rotation are frozen, but Y position stays free so
			// gravity can still move the body.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			model.GetComponent<Animation>().Stop();
		}
		else if (GameController.isPause)
		{
			model.GetComponent<Animation>().Stop();
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		}
		else if (GameController.playerHealth <= 0)
		{
			model.GetComponent<Animation>().Stop(attackAnim.name);
			// After the player dies, this runs every frame, stopping the attack and replaying
			// idle.
			model.GetComponent<Animation>().Play(idleAnim.name);
		}
		else if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{
			// The constraints start with only Y rotation frozen, then the two tests below narrow
			// them depending on whether a hit reaction is playing.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY;

			if (!(model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace")))
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			}

			if (model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace"))
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
				// During a hit reaction the blood flag on MIniTanksBulletCollision is cleared.
				MIniTanksBulletCollision.isDrawBloodTexture = false;
			}

			if (Vector3.Distance(_me.position, player.position) > attackDist)
			{
				gameObject.GetComponent<Rigidbody>().useGravity = true;

				if (!(model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace")))
				{
					model.GetComponent<Animation>().Stop(attackAnim.name);
					localSpeed = tempspeed;
					isZombieHitPlayer = false;
					// The Slerp factor is deltaTime times 9, so at 60 fps (t ≈ 0.15) each frame
					// closes about 15% of the remaining angle; the next line strips pitch and
					// roll.
					model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
					// The step has length localSpeed along the model's facing; scaled by
					// deltaTime, the default 5 moves 5 units a second.
					Vector3 forward = model.TransformDirection(0, 0, localSpeed);
					GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + forward * Time.deltaTime);

					// The latch keeps only one ZombieRun call pending; Attack clears it, so a new
					// one is scheduled after the next switch back to chasing.
					if (!isZombieRun)
					{
						isZombieRun = true;
						Invoke("ZombieRun", 0.5f);
					}
				}
			}
			else if (Vector3.Distance(_me.position, player.position) <= attackDist)
			{
				// With localSpeed 0, the MovePosition in Attack adds no offset, so the enemy only
				// turns toward the player.
				localSpeed = 0;

				if (model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace"))
				{
					model.GetComponent<Animation>().Stop(attackAnim.name);
				}

				Attack();
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			}
			else
			{
				model.GetComponent<Animation>()[attackAnim.name].layer = -1;
				localSpeed = tempspeed;
			}

		}
		else
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		}
	}

	public virtual void Attack()
	{
		// stopMiniTankFireing is not assigned in this class and stays 0, so once Time.time passes
		// 0 any "fallBack", "fallToFace" or "hit1" clip makes Attack return before attacking.
		if (Time.time > stopMiniTankFireing)
		{
			if (model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1"))
				return;
		}

		model.GetComponent<Animation>().Play(attackAnim.name);
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		// Layer 1 ranks the attack clip above clips on the default layer 0.
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;

		if (model.GetComponent<Animation>().IsPlaying("hit1"))
		{
		}

		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		Vector3 forward = model.TransformDirection(0, 0, localSpeed);
		GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + forward * Time.deltaTime);
		isZombieRun = false;

		// isZombieHit is only ever set true, and ZombieHitPlayer is empty, so each instance
		// schedules this call only once and the later check never schedules another.
		if (!isZombieHit)
		{
			isZombieHit = true;
			Invoke("ZombieHitPlayer", 1.2f);
		}

		// Damage is applied while the attack clip plays and the ray hits "Player1": 0.5 a hit, one
		// hit every fireRate seconds, whatever the frame rate.
		if (model.GetComponent<Animation>().IsPlaying(attackAnim.name))
		{
			Vector3 dir = player.position - transform.position;
			RaycastHit hit;

			// The ray starts 0.5 units above the pivot and runs parallel to the pivot-to-player
			// line; any collider it hits sets isZombieHitPlayer, even if the tag is not "Player1".
			if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), dir, out hit))
			{
				if (hit.collider.tag == "Player1" && Time.time > nextFire)
				{
					isDrawBloodTexture = true;
					GameController.playerHealth -= 0.5f;
					nextFire = Time.time + fireRate;
				}
				isZombieHitPlayer = true;
				Vector3 incommingVec = hit.point - transform.position;
				Vector3 reflectVec = Vector3.Reflect(incommingVec, hit.normal);
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectVec, Color.green);

				if (!isZombieHit)
				{
					isZombieHit = true;
					Invoke("ZombieHitPlayer", 1);
				}
			}
		}
	}

	public virtual void ZombieHitPlayer()
	{
	}

	public virtual void ZombieRun()
	{
	}

	public virtual void ForDrawingBloodTexture()
	{
		// Clears the shared flag that Attack sets on a damaging hit.
		isDrawBloodTexture = false;
	}

	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		// A temporary object at position carries its own AudioSource, which plays at full volume
		// within 20 units and is destroyed after clip.length seconds.
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play();
		// The clip also plays through this enemy's own AudioSource at volume scale 2, so it is
		// heard twice, and the returned source is destroyed when its clip ends.
		GetComponent<AudioSource>().PlayOneShot(clip, 2);
		Destroy(go, clip.length);
		return source;
	}

	public virtual void Main()
	{
	}
}
