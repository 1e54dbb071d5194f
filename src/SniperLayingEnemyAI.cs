/*
 * Controls a lying sniper enemy that shoots when the player comes within attackDist, using the
 * same priority chain as the standing sniper: pause, player dead, activation band, then the root
 * distance beyond sniperOutRange. When both distance checks fall within sniperOutRange, no branch
 * matches and the frame changes nothing. Attack aims the model and schedules BulletFire, Spark and
 * ZombieHitPlayer by name through Invoke. BulletFire groups shots into bursts and sets
 * stopMiniTankFireing, which Attack reads before scheduling more fire. HorizontelCollider and
 * VerticleCollider reshape a single CapsuleCollider between prone and upright shapes.
 */
using UnityEngine;

[System.Serializable]
public class SniperLayingEnemyAI : MonoBehaviour
{
	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public AnimationClip pointingGunAnim;
	public AnimationClip fireStandingAnim;
	public AnimationClip fireWalkingAnim;
	public AnimationClip fireRunningAnim;
	public AnimationClip fireSittingAnim;
	public AnimationClip fromStandToSquatAnim;
	public AnimationClip fromSquatToStandAnim;
	public AnimationClip dyingOnBackAnim;
	public AnimationClip dyingOnBeltAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AnimationClip fireReadyAnim;
	public AnimationClip fromStandToLaydownAnim;
	public AnimationClip fromLaydownToStandAnim;

	public Transform bullet;
	 public Transform bulletPosition;
	public AudioClip enemyAudio;
	private float nextFire;
	 float fireRate = 0.2f;
	 float bulletSpeed = 10f;
	private int stopMiniTankFireing;
	private int countBullets;
	private bool isMachineFire;
	public PlayerFire1 SPlayerRotation;
	public GameObject damageGO;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	
	public Transform player;
	public Transform model;
	Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;
	public Transform checkHitByEnemy;
	public Transform flamePos;
	
	float tempspeed;
	public float localSpeed = 5f;
	public float attackDist = 5;
	float time;
	float alpha;
	public float sniperOutRange;
	bool isZombieHit;
	bool isZombieRun;
	public static bool isZombieHitPlayer;
	public bool isDrawBloodTexture;
	public bool isLayingDown;
	public Texture bloodTexture;
	public int enemyActivationDistance = 30;
	public  GameObject flame;
	public PlayerProperties PlayerPropertiesVar;
	float damage = 0.5f;

	void Start()
	{
		// The scene needs an object named "Player"; otherwise Find returns null and reading
		// .transform throws.
		player = GameObject.Find ("Player").transform;
		tempspeed=localSpeed;		
		if(!_me) _me = transform;

		model.GetComponent<Animation>()[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
		// The lie-down and stand-up transitions play once and then stop instead of repeating.
		model.GetComponent<Animation>()[fromStandToLaydownAnim.name].wrapMode = WrapMode.Once;
		model.GetComponent<Animation>()[fromLaydownToStandAnim.name].wrapMode = WrapMode.Once;

		bloodTexture=(Texture)Resources.Load("damage", typeof(Texture));
	
	}
	void Update()
	{
		// Pausing stops every clip and freezes the body until GameController.isPause clears.
		if(GameController.isPause)
		{
			model.GetComponent<Animation>().Stop();
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}

		else if(PlayerProperties.playerHealth<=0)
		{
			model.GetComponent<Animation>().Stop(attackAnim.name);
			model.GetComponent<Animation>().Play(idleAnim.name);
		}
		else if(Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance && Vector3.Distance(playerForDist.position, enemyForDist.position) > sniperOutRange)	
		{
			
			// The band test measures between playerForDist and enemyForDist, while the
			// attack-range test and the final branch measure between the root _me and player
			// transforms.
			if(!model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name) || !model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name))
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

			// While a dying clip plays, the body is frozen and the static blood-overlay flag on
			// MIniTanksBulletCollision is cleared. Because this is an else-if chain, a dying enemy
			// never reaches Attack.
			if(model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name) || model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name))
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				MIniTanksBulletCollision.isDrawBloodTexture=false;
			}

			else if(Vector3.Distance(_me.position, player.position) <= attackDist)
			{
				
				localSpeed = 0;
				// The guard looks up the clip by the name "Daying_lying". If no clip has that
				// name, IsPlaying is false and Attack runs.
				if(!model.GetComponent<Animation>().IsPlaying("Daying_lying"))
				Attack();
				
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				
			} 
			
			else
			{
				
				// Layer -1 drops the attack clip below all others once the player leaves attack
				// range.
				model.GetComponent<Animation>()[attackAnim.name].layer=-1;
				localSpeed = tempspeed;
			}
		}

		else if(Vector3.Distance(_me.position, player.position) > sniperOutRange)	
		{
			// This branch restores the upright capsule, gives fire-ready layer 3 and turns off
			// damageGO, undoing what Attack turned on.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			VerticleCollider();
			model.GetComponent<Animation>()[fireReadyAnim.name].layer= 3;	
			if(!model.GetComponent<Animation>().IsPlaying("Daying_lying")) 
			model.GetComponent<Animation>().Play(fireReadyAnim.name);
			
			damageGO.SetActive(false);
			
		}
		
}

	public void Attack()
	{
		// Attack bails out during the lying death, face fall or hit clips. BulletFire checks
		// fallBack in place of the lying death, so a shot must pass both guards.
		if(model.GetComponent<Animation>().IsPlaying("Daying_lying") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1"))
		return;		
		
		model.GetComponent<Animation>().Play(attackAnim.name);
		// Spark reschedules itself every 25 seconds, so the IsInvoking check keeps each attack
		// frame from starting another chain.
		if(!IsInvoking("Spark"))
			Invoke("Spark", 0.5f);
		// Fire-ready has to stop here because its layer 3 would otherwise outrank the attack clip
		// on layer 1.
		if(model.GetComponent<Animation>().IsPlaying(fireReadyAnim.name))
		model.GetComponent<Animation>().Stop(fireReadyAnim.name);
		if(Time.time > stopMiniTankFireing)
		Invoke("BulletFire", 0);
		
		
		
		model.GetComponent<Animation>()[attackAnim.name].layer=1;
		
		// The model turns Time.deltaTime * 9 of the remaining angle per frame, for example 0.15 at
		// 60 fps. The next line zeroes pitch and roll so the model never tilts toward the player.
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);

		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		// Only one attack-sound call is pending at a time, and ZombieHitPlayer clears the flag
		// when it runs one second later.
		if(!isZombieHit)
		{
			isZombieHit=true;
			Invoke("ZombieHitPlayer", 1);
		}

		damageGO.SetActive(true);
	}

	public void ZombieHitPlayer()
	{
		// random is 0 or 1 because integer Random.Range excludes its upper bound.
		int random = Random.Range(0, 2);
		if(random == 0)
			GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2f);
		else if(random == 1)
			GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2f);
		
		isZombieHit=false;
			
		
	}
	
	public void ZombieRun()
	{
		
	}
	
	public void PlayerHit()
	{
		GetComponent<AudioSource>().PlayOneShot(playerHit1, 2f);
		
	}
	public void ForDrawingBloodTexture()
	{
		isDrawBloodTexture=false;
		
	}
	public void islayingDownUpdate()
	{
		isLayingDown=false;
		
	}

	/// <summary>
	/// Direction 2 lays the capsule along local Z, and the center drops to y 0.28 for a prone body.
	/// Radius and height equal the upright shape, so only the axis and the center change.
	/// </summary>
	public void HorizontelCollider()
	{
		CapsuleCollider col = gameObject.GetComponent<CapsuleCollider>();
		col.direction = 2;
		Vector3 center = col.center;
		center.x = 0.2f;
		center.y = 0.28f;
		center.z =0.12f; 
		col.center = center;
		col.radius = 0.3f;
		col.height = 1.93f;
		
	}
	
	/// <summary>
	/// Direction 1 is the Y axis. With center y 0.88 and height 1.93, the capsule spans roughly y
	/// -0.09 to 1.85.
	/// </summary>
	public void VerticleCollider()
	{
		CapsuleCollider  col = gameObject.GetComponent<CapsuleCollider>();
		col.direction = 1;
		Vector3 center = col.center;
		center.x = 0.02f;
		center.y = 0.88f;
		center.z = 0.12f;
		col.center = center;
		col.radius = 0.3f;
		col.height = 1.93f;
		
		
	}
	
	
	/// <summary>
	/// Each call spawns a short-lived flame at flamePos, logs "Spark" and schedules the next call
	/// in 25 seconds.
	/// </summary>
	public void Spark()
	{
		GameObject cloneFlame= (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
		Destroy(cloneFlame, 0.00000007f);
		print("Spark");
		Invoke("Spark", 25);
		
		
	}

	public void BulletFire()
	{
		// Bullets are withheld during fall or hit clips even though Attack has already scheduled
		// the call.
		if((model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1")))
					return;

		if(Time.time > nextFire)
		{
			isMachineFire=true;
			Transform bulletFire = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;

			// The local velocity is 110 forward and 38 down. model.TransformDirection rotates it
			// to follow the model's aim at the player.
			bulletFire.GetComponent<Rigidbody>().velocity = model.TransformDirection( new Vector3(0, -38, bulletSpeed+100)  ); 
			
			// This keeps the bullet from colliding with the shooter's own capsule at spawn.
			Physics.IgnoreCollision(bulletFire.GetComponent<Collider>(), GetComponent<Collider>()); 
			Destroy(bulletFire.gameObject, 2.5f);
			
			// nextFire spaces shots at least fireRate apart, which is 0.2 s or at most five per
			// second.
			nextFire = Time.time + fireRate;
			
			countBullets++;
			
			// The 15th shot resets the count. For example, at Time.time 20.4, (int)23.4 = 23, so
			// Attack resumes fire after 23, a gap of 2 to 3 seconds.
			if(countBullets > 14)
			{
				countBullets =0;
				stopMiniTankFireing = (int)(3+Time.time);
				isMachineFire=false;
			}
			
		}
	}
}
