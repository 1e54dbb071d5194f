using UnityEngine;

/// <summary>
/// Enemy that wakes within enemyActivationDistance of the player, chases until within attackDist,
/// then attacks. It freezes while enemies are stopped or the game is paused, and idles once player
/// health reaches zero.
/// </summary>
[System.Serializable]
public class StaticEnemyAI2 : MonoBehaviour
{
	//For Animations
	public AnimationClip runAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AudioClip enemyAudio;
	
	//For Attack
	float nextFire = 0.0f;
	float fireRate = 0.2f;	
	float bulletSpeed = 10.0f;
	
	private int stopMiniTankFireing=0;
	private int countBullets=0;
	bool isMachineFire = false;
	
	//Audio
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public AudioClip enemyDie1;
	public AudioClip enemyDie2;
	
	
	//Enemy Activation Distance
	public static int enemyActivationDistance=100;
	
	//Zombie moving vars
	public Transform player;
	public Transform model;    // The visible "model" child.
	private Transform _me;     // The transform attached to this GameObject.
	public Transform enemyForDist;
	public Transform playerForDist;
	public Transform checkHitByEnemy;
	[System.NonSerialized]
	public static bool isZombieHitPlayer=false;
	/// <summary>
	/// Static and shared across enemies, and cleared by ForDrawingBloodTexture. A hit on "Player1"
	/// raises StaticEnemyAI's flag, the one that GameController draws.
	/// </summary>
	public static bool isDrawBloodTexture=false;
	
	/// <summary>
	/// Holds the inspector speed so chasing can restore localSpeed after attacking sets it to 0.
	/// </summary>
	private float tempspeed;
	public float localSpeed = 5.0f;
	public float attackDist = 5;
	
	
	float time = 0.0f;
	float alpha = 0.0f;
	bool isZombieHit = false;
	bool isZombieRun = false; 
	
	public GameController PlayerPropertiesVar;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Requires a GameObject named "Player" in the scene, otherwise .transform throws here.
		player = GameObject.Find("Player").transform;
		
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		tempspeed = localSpeed;
		
		if(!_me)
			_me = transform;

		// Attack loops so it keeps playing while in range. Idle plays once when the player dies.
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;	
		
	}
	
	/// <summary>
	/// The branches are checked in priority order: global stop, pause, player dead, in range, out
	/// of range. Only the first match runs each frame.
	/// </summary>
	public virtual void Update()
	{
		//enemy stop
		if(SniperEnemyAI.enemiesStop)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			model.GetComponent<Animation>().Stop();
		}
		else if(GameController.isPause)
		{
			model.GetComponent<Animation>().Stop();
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		else if(GameController.playerHealth<=0)
		{
			model.GetComponent<Animation>().Stop(attackAnim.name);
			model.GetComponent<Animation>().Play(idleAnim.name);
		}
		else if(Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{
			// This is overwritten below, so Y stays free while moving and gravity can act.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
			
			if(!model.GetComponent<Animation>().IsPlaying("hit1") || !model.GetComponent<Animation>().IsPlaying("hit2") || !model.GetComponent<Animation>().IsPlaying("fallBack") || !model.GetComponent<Animation>().IsPlaying("fallToFace"))
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationZ;
			
			// While a hit or fall clip plays, the body is pinned in place and the shared blood
			// flag of MIniTanksBulletCollision is cleared.
			if(model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace"))
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				MIniTanksBulletCollision.isDrawBloodTexture = false;
			}
			
			if(Vector3.Distance(_me.position, player.position) > attackDist)
			{
		  		GetComponent<Rigidbody>().useGravity = true;
				 
				// Chasing is skipped entirely while a hit or fall clip plays, so a staggered enemy
				// does not slide toward the player.
				if (!model.GetComponent<Animation>().IsPlaying("hit1") && !model.GetComponent<Animation>().IsPlaying("hit2") && !model.GetComponent<Animation>().IsPlaying("fallBack") && !model.GetComponent<Animation>().IsPlaying("fallToFace"))
				{
					model.GetComponent<Animation>().Stop(attackAnim.name);
					
					// Restores the chase speed that the attack branch zeroed.
					localSpeed = tempspeed;
					
					isZombieHitPlayer = false;
		
					// This turns toward the player by a frame-scaled fraction. At 60 fps, 9 *
					// 0.0167 is about 0.15 of the remaining angle per frame.
					model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime *9);
					
					// Keeps only yaw so the model never tilts toward a higher or lower player.
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
					// Forward step in world space along the model's facing, localSpeed units per
					// second.
					Vector3 speed = model.TransformDirection(0, 0, localSpeed);
					GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + speed * Time.deltaTime);
	       			  
		   			model.GetComponent<Animation>().Play(runAnim.name);
					
					// The flag stops a new ZombieRun being scheduled every frame. Attack clears
					// it, so the next chase schedules one again.
					if(!isZombieRun)
					{
						isZombieRun = true;
					  	Invoke("ZombieRun", 0.5f);
					}
				}
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist)//Attack Booom !!!
			{
				// A zero speed makes the movement step inside Attack a rotation-only update.
				localSpeed = 0;
				if(model.GetComponent<Animation>().IsPlaying("hit1") || model.GetComponent<Animation>().IsPlaying("hit2") || model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace"))
					model.GetComponent<Animation>().Stop(attackAnim.name);
				
				Attack();
				// This runs after Attack, so the enemy stays pinned while attacking.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}
			else
			{
				model.GetComponent<Animation>()[attackAnim.name].layer = -1;
				localSpeed = tempspeed;
			}
		}
		else
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
	}
	
	 
	/// <summary>
	/// Plays the attack, faces the player and casts a ray from half a unit above the pivot toward
	/// the player. Each hit on a "Player1" collider removes 0.5 health, one hit every fireRate
	/// seconds, whatever the frame rate.
	/// </summary>
	public virtual void Attack()
	{
		//Stopping fireing of minitank
		if(Time.time > stopMiniTankFireing)
		{
			if (model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1"))
				return;
		}
		
		//Attack
		model.GetComponent<Animation>().Play(attackAnim.name);
		
		// Because localSpeed is 0 when called from Update, this movement only turns the model in
		// place.
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;
		
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime *9);
		
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		Vector3 speed = model.TransformDirection(0, 0, localSpeed);
		GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + speed * Time.deltaTime);
	   		  
		model.GetComponent<Animation>().Play(runAnim.name);
		
		isZombieRun = false;
		
		// Only one attack sound is pending at a time. ZombieHitPlayer clears isZombieHit after
		// playing, which allows the next one 1.2 s later.
		if(!isZombieHit)
		{
			isZombieHit = true;
		  	Invoke("ZombieHitPlayer",1.2f);
		}
		
		RaycastHit hit;
		
		//For hitting on player
		if(model.GetComponent<Animation>().IsPlaying(attackAnim.name))
		{		
			Vector3 targetDirection = player.position - transform.position;
			if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0), targetDirection, out hit))
			{
				if(hit.collider.tag == "Player1" && Time.time > nextFire)
				{
					StaticEnemyAI.isDrawBloodTexture = true;
					
					//For player health
					GameController.playerHealth -= 0.5f;
					nextFire = Time.time + fireRate;
				}
				
				// Set on any ray hit, even a wall, not only a collider tagged as the player.
				isZombieHitPlayer = true;
				
				//Vector from "Ray Source to HitPoint", so we can get Reflection Angle.
				Vector3 reflectVector = hit.point - transform.position;
				
				//Compute for Reflection Angle, using previous computed Reflect Vector and Normal Vector coming from the Surface Struck by the Ray (HitPoint).
				Vector3 reflectAngle = Vector3.Reflect(reflectVector, hit.normal);
				
				//Visualization of the Reflection.
				//Visualize Ray Source to HitPoint. Also visualize that the hitObject.
				Debug.DrawLine(transform.position, hit.point, Color.red); //RED: Ray Source to HitPoint.
				Debug.DrawRay(hit.point, reflectAngle, Color.green); //GREEN: Reflection Angle.
				
				if (!isZombieHit)
				{
					isZombieHit = true;
					Invoke("ZombieHitPlayer", 1);
				}
			}
		}
	}
	
	
	
	
	//Zombie hit Player Sound
	public virtual void ZombieHitPlayer()
	{
		// With an int range the upper bound is exclusive, so this yields 0 or 1 and picks each
		// clip about half the time.
		int random = Random.Range(0,2);
		if(random == 0)
			GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2);
		else
			GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2);
		isZombieHit = false;
	}

	//Player hit Sound
	public virtual void PlayerHit()
	{
		GetComponent<AudioSource>().PlayOneShot(playerHit1, 2);
	}
	
	//Set the Bool for Drawing Blood Texture
	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}
	
	
    /// <summary>
    /// Plays the clip at a position through a temporary GameObject that is destroyed after
    /// clip.length seconds. The clip also plays through this object's own source, so it is heard
    /// twice. clip must not be null, since its length is read.
    /// </summary>
    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) 
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play();
		
		GetComponent<AudioSource>().PlayOneShot(clip, 2); 
		Destroy(go, clip.length);
		return source;
	}

	//Zombie Run Sound
	public virtual void ZombieRun()
	{
	}
}
