/*
 * Controls a stationary-start enemy that wakes when the player is within the shared
 * `enemyActivationDistance`. Once awake, it runs toward the player until within `attackDist`, then
 * stops and attacks. Outside that range its rigidbody is fully frozen. Each attack frame may
 * schedule `BulletFire`, which shoots at most one bullet every 0.2 seconds and pauses after every
 * fifteen. Hit-reaction clips freeze it in idle while the player has health. The flags
 * `isZombieHit` and `isZombieRun` make the delayed sound and run calls fire once until reset. The
 * static flags and activation distance are shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI1 : MonoBehaviour {

	//Animations
	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public AnimationClip pointingGunAnim;
	public AnimationClip fireStandingAnim;
	public AnimationClip fireWalkingAnim;
	public AnimationClip fireRunningAnim;
	public AnimationClip fireSittingAnim;
	public AnimationClip fromStandToSquatAnim;
	public AnimationClip fromSquatToStandAnim;
	public AnimationClip dyingonBackAnim;
	public AnimationClip dyingOnBeltAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;



	//Audios
	public AudioClip zombieFootStep;   
	public AudioClip zombieAttack1;    
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public AudioClip enemyDie1;
	public AudioClip enemyDie2;
	
	public Transform player;
	public Transform model;

	private Transform _me;

	public Transform enemyForDist;
	public Transform playerForDist;

	public Transform checkHitByEnemy;
	
	public Transform flamePos;
	
	private float tempspeed;
	
	public float localSpeed = 5.0f;      
	public float attackDist = 5;
	
	private float time;
	private float alpha = 0;
	private bool  isZombieHit = false;

	private bool  isZombieRun = false;

	[System.NonSerialized] 
	public static bool  isZombieHitPlayer = false;

	[System.NonSerialized] 
	public static bool  isDrawBloodTexture = false;
	public Texture bloodTexture;

	public GameObject flame;
	public GameObject parachute;
	
	public PlayerProperties PlayerPropertiesVar;
	


	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	private float nextFire = 0;
	private float fireRate = 0.2f;
	private float bulletSpeed = 10.0f;
	private int stopMiniTankFireing = 0;
	private int countBullets = 0;
	bool isMachineFire = false;
	public PlayerFire1 SPlayerRotation;
	float damage = 0.5f;



	// Use this for initialization
	public virtual void Start () {

		parachute.gameObject.SetActive (false);
	

			// This flag is static, so each instance's `Start` clears it for all instances.
			isDrawBloodTexture = false;
				gameObject.GetComponent<Rigidbody>().useGravity = true;
				// Overrides any Inspector value with the object named Player.
				player = GameObject.Find("Player").transform;
				tempspeed = localSpeed;
				if( ! _me ) _me = transform;
		
		
				// The attack clip loops while the enemy stays in range. Idle plays once.
				model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
				model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
		 
		
	}

	/// <summary>
	/// Static, so every instance uses one value: 50 by default.
	/// </summary>
	[System.NonSerialized]
	static public int enemyActivationDistance = 50;
	
	// Update is called once per frame
	public virtual void Update () 
	{
		
		// A hit reaction on the model pauses this enemy in idle for the frame, but only while the
		// player is alive. With player health at 0 or below, the frame continues normally.
		if( (model.transform.GetComponent<Animation>().IsPlaying("hit1")) || (model.transform.GetComponent<Animation>().IsPlaying("fallBack"))  || (model.transform.GetComponent<Animation>().IsPlaying("fallToFace")))
			if(PlayerProperties.playerHealth > 0)
			{
				GetComponent<Animation>().Stop(attackAnim.name);
				GetComponent<Animation>().Play(idleAnim.name);
				return;
			}
		

				
	
		// Activation uses the `playerForDist`/`enemyForDist` pair, while attack range below uses
		// `_me` and `player`.
		if(Vector3.Distance(playerForDist.position,enemyForDist.position) <=  enemyActivationDistance)
		{
			// Freezing only Y lets the enemy move on the ground. A playing death clip replaces
			// this with a full freeze.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;		
			if (GetComponent<Animation>().IsPlaying("Daying_on_belt") || GetComponent<Animation>().IsPlaying("Daying_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")) 
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			if (GetComponent<Animation>().IsPlaying("Daying_on_belt") || GetComponent<Animation>().IsPlaying("Daying_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")) 
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				// Clears a static flag belonging to another class when this enemy is dying.
				MIniTanksBulletCollision.isDrawBloodTexture = false;
			}
			
			
			if(Vector3.Distance(_me.position, player.position) > attackDist)
			{
				gameObject.GetComponent<Rigidbody>().useGravity = true;
				
				if (!GetComponent<Animation>().IsPlaying("Daying_on_belt") && !GetComponent<Animation>().IsPlaying("Daying_on_back") && !GetComponent<Animation>().IsPlaying("MG_Die_on_back")  && !GetComponent<Animation>().IsPlaying("MG_Die_on_back")) 
				{
					
					GetComponent<Animation>().Stop(attackAnim.name);
					// Restores the speed zeroed in attack range, so chasing resumes after the
					// player steps away.
					localSpeed = tempspeed;
					isZombieHitPlayer = false;			
					model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
					
					// Local forward scaled by speed: at 5 units per second and 60 fps, this moves
					// about 0.083 units per frame.
					Vector3 direction = model.TransformDirection(0, 0, localSpeed);
					
					GetComponent<Rigidbody>().MovePosition (new Vector3 (GetComponent<Rigidbody>().position.x
					                                                     ,GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z) + direction * Time.deltaTime);
					
					GetComponent<Animation>().Play(runAnim.name);
					 // Schedules `ZombieRun` once. `Attack` clears the flag, so the next chase
					 // schedules it again.
					 if(!isZombieRun)
					{
						isZombieRun = true;
						Invoke("ZombieRun",0.5f);	
					}
				}
			}
	
			else if (Vector3.Distance(_me.position, player.position) <= attackDist){
				
				// With speed 0, the movement inside `Attack` becomes a zero offset, so the enemy
				// only turns to face the player.
				localSpeed = 0;
		
				if (GetComponent<Animation>().IsPlaying("Daying_on_belt") || GetComponent<Animation>().IsPlaying("Daying_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")|| GetComponent<Animation>().IsPlaying("MG_Die_on_back")) 
					GetComponent<Animation>().Stop(attackAnim.name);
				Attack();			
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}
			else{
				GetComponent<Animation>()[attackAnim.name].layer = -1;
				
				localSpeed = tempspeed;
			}
		}
		else
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		
	}
	
	public virtual void Attack () 
	{
		// `stopMiniTankFireing` holds whole seconds set after a burst. Until `Time.time` passes
		// it, no bullets are scheduled.
		if (Time.time > stopMiniTankFireing)
			Invoke("BulletFire",0);

		// Dying or hit reactions on the model skip the rest of the attack.
		if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("hit1")) return;
	
		model.GetComponent<Animation>().Play(attackAnim.name);
		
		// Spark schedules itself again every 25 seconds once it has been invoked, so only the first
		// attack frame starts it.
		if (!IsInvoking("Spark"))
			Invoke ("Spark",0.5f);
		
		gameObject.GetComponent<Rigidbody>().useGravity = true;
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;
		
		model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		Vector3 direction = model.TransformDirection(0, 0, localSpeed);
		
		GetComponent<Rigidbody>().MovePosition (new Vector3 (GetComponent<Rigidbody>().position.x
		                                                     ,GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z) + direction * Time.deltaTime);
		model.GetComponent<Animation>().Play(runAnim.name);
		isZombieRun = false;
		if (!isZombieHit)
		{
			// Only one attack sound is pending at a time. `ZombieHitPlayer` clears the flag after
			// 1.2 seconds.
			isZombieHit = true;
			Invoke("ZombieHitPlayer",1.2f);
			
		}
		
		
	}

	public virtual void ZombieHitPlayer()
	{
		// The integer `Random.Range` excludes its upper bound, so this yields 0 or 1, choosing
		// each sound with equal chance at volume scale 2.
		int random = Random.Range(0,2);
		if(random == 0)
			GetComponent<AudioSource> ().PlayOneShot(zombieAttack1,2);						
		else
			GetComponent<AudioSource> ().PlayOneShot(zombieAttack2,2);
			// Runs after either sound, allowing the next attack to schedule another one.
			isZombieHit = false;
	}

	public virtual void ZombieRun()
	{
	}

	public virtual void PlayerHit() 
	{	GetComponent<AudioSource> ().PlayOneShot (playerHit1,2);}
	
	/// <summary>
	/// Spawns a flash at `flamePos` that is destroyed almost immediately. The method then
	/// reschedules itself every 25 seconds, indefinitely.
	/// </summary>
	public virtual void Spark()
	{
		
		GameObject cloneFlame = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
		Destroy(cloneFlame,0.00000007f);
		print("Spark");
		Invoke ("Spark", 25);
	}

	/// <summary>
	/// Plays the clip from a temporary object at `position`, which is destroyed after the clip's
	/// length. The clip also plays once on this object's own `AudioSource`.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;	
		source.Play();
		GetComponent<AudioSource> ().PlayOneShot(clip,2);	
		Destroy (go, clip.length);
		return source;
	}


	public virtual void BulletFire()
	{

		// Same dying and hit guard as in `Attack`, since this runs from a delayed call.
		if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("hit1")) return;
		
		// `nextFire` limits shots to one per `fireRate` of 0.2 seconds, which is at most five per
		// second.
		if (Time.time > nextFire )
		{



			isMachineFire = true;
			
			Transform bulletHandle = Instantiate(this.bullet, bulletPosition.position,bulletPosition.rotation) as Transform;
			
			// Get the Rigidbody component in the instantiated projectile, and then add a force to it o that it moves forward with the speed we set publically in the Inspector.
			
			bulletHandle.GetComponent<Rigidbody>().velocity = model.TransformDirection(new Vector3(-4,0,bulletSpeed + 100));
			// Stops the new bullet from colliding with its shooter. Each bullet is removed after
			// 2.5 seconds.
			Physics.IgnoreCollision(bulletHandle.GetComponent<Collider>(), GetComponent<Collider>(), true);
			Destroy(bulletHandle.gameObject, 2.5f);	

				
			nextFire = Time.time + fireRate;
			countBullets ++;
			// On the fifteenth bullet the count resets and firing pauses. For example, `Time.time`
			// 10.7 gives `(int)13.7 = 13`, which is a pause of 2.3 seconds.
			if (countBullets > 14)
			{
				countBullets = 0;
				stopMiniTankFireing = (int)(3 + Time.time) ;
				isMachineFire = false;
				
			}







		}
		



		

	}

}
