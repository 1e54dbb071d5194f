/*
 * Drives a stationary sniper enemy by checking its distance to the player, who is found by name in
 * Start. Each frame, Update picks one state in priority order: game paused, player dead, player
 * inside the activation band, player within sniperOutRange, or player beyond every range. Only the
 * band state can reach Attack, and only within attackDist. Attack aims the model, plays the
 * looping attack clip and schedules BulletFire, Spark and ZombieHitPlayer by method name through
 * Invoke. BulletFire spaces shots with nextFire and counts them into bursts, and it writes a
 * resume time into stopMiniTankFireing, which Attack checks before scheduling more fire.
 */
using UnityEngine;

[System.Serializable]
public class SniperEnemyAI1 : MonoBehaviour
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

	public GameObject damageGO;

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
	/// <summary>
	/// These are static, so every instance shares them: Start on any instance sets isCameraChange
	/// true and enemiesStop false, and StartOldCamera sets both false.
	/// </summary>
	public static bool isCameraChange;
	public static bool enemiesStop = false;
	public Texture bloodTexture;
	public int enemyActivationDistance = 30;
	public  GameObject flame;
	public GameObject camera1;
	public PlayerProperties PlayerPropertiesVar;
	float damage = 0.5f;

	void Start()
	{
		isCameraChange = true;
		enemiesStop = false;
		// GameObject.Find returns null when no active object is named "Player", and reading
		// .transform then throws, so the scene must contain one.
		player = GameObject.Find ("Player").transform;
		tempspeed=localSpeed;		
		if(!_me) _me = transform;

		// Fire-ready and attack loop until they are stopped or outranked by another layer, while
		// idle plays a single time when the player dies.
		model.GetComponent<Animation>()[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;

		// Whatever texture the inspector assigned is replaced by the "damage" asset from a
		// Resources folder, or by null if that asset is absent.
		bloodTexture=(Texture)Resources.Load("damage", typeof(Texture));
	
	}
	void Update()
	{

		// Pause outranks every other state: all clips stop and the body is frozen so physics
		// cannot move it until the pause flag clears.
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
			// The band requires playerForDist and enemyForDist to be within
			// enemyActivationDistance yet farther apart than sniperOutRange. For example, with 30
			// and 10, a gap of 20 enters here and a gap of 8 goes on to the next test.
			if(!model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name) || !model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name))
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			
			if(model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name) || model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name))
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}

			// While the pointing or fire-ready clip runs, this frame only stops them, so attacking
			// starts on a later frame.
			if(model.transform.GetComponent<Animation>().IsPlaying(pointingGunAnim.name) || model.transform.GetComponent<Animation>().IsPlaying(fireReadyAnim.name))
			{
				model.GetComponent<Animation>().Stop(pointingGunAnim.name);
				model.GetComponent<Animation>().Stop(fireReadyAnim.name);
			}
			
			else if(Vector3.Distance(_me.position, player.position) <= attackDist)
			{
				localSpeed = 0;
				if(!model.GetComponent<Animation>().IsPlaying("Daying_on_belt") && !model.GetComponent<Animation>().IsPlaying("Daying_on_back"))
				Attack();
				
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				
			} 
			
			else
			{
				
				// Layer -1 puts the attack clip below every other layer, so any clip on layer 0 or
				// higher takes precedence once the player leaves attack range.
				model.GetComponent<Animation>()[attackAnim.name].layer=-1;
				localSpeed = tempspeed;
			}
		}

		else if(Vector3.Distance(_me.position, player.position) <= sniperOutRange)	
		{
			
			// The pointing clip on layer 2 outranks the attack clip on layer 1, and the name check
			// keeps the back-death animation from being cut off.
			model.GetComponent<Animation>()[pointingGunAnim.name].layer= 2;	
			if(!model.GetComponent<Animation>().IsPlaying("Daying_on_back")) 
			model.GetComponent<Animation>().Play(pointingGunAnim.name);	
			
		}

		else
		{
			// The looping fire-ready clip runs on layer 3, the highest layer this class uses.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			model.GetComponent<Animation>()[fireReadyAnim.name].layer= 3;	
			if(!model.GetComponent<Animation>().IsPlaying("Daying_on_back")) 
			model.GetComponent<Animation>().Play(fireReadyAnim.name);	
		}	
	}

	/// <summary>
	/// Attack runs every frame while the player is in range. Invoke guards keep its timers from
	/// stacking, and the early return skips everything while a fall or hit clip plays.
	/// </summary>
	public void Attack()
	{
		if(model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1"))
		return;		

		model.GetComponent<Animation>().Play(attackAnim.name);
		// Spark reschedules itself, so only the first attack frame starts it.
		if(!IsInvoking("Spark"))
			Invoke("Spark", 0.5f);
		// Attack schedules BulletFire on every frame, and BulletFire's nextFire check limits the
		// result to one shot per fireRate.
		if(Time.time > stopMiniTankFireing)
		Invoke("BulletFire", 0);
		
	
		
		model.GetComponent<Animation>()[attackAnim.name].layer=1;
		
		// Each frame the model turns a fraction Time.deltaTime * 9 of the remaining angle, for
		// example 0.15 at 60 fps. The next line drops pitch and roll so the model stays upright
		// when the player is higher or lower.
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		isZombieRun = false;
		
		// Only one sound schedule exists at a time, and ZombieHitPlayer clears the flag after its
		// one-second delay.
		if(!isZombieHit)
		{
			isZombieHit=true;
			Invoke("ZombieHitPlayer", 1);
		}
		
		damageGO.SetActive(true);
	
	}

	public void ZombieHitPlayer()
	{
		// Integer Random.Range excludes its upper bound, so random is 0 or 1 and one of the two
		// attack clips plays at volume scale 2.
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

	/// <summary>
	/// The flame clone is destroyed almost immediately, and Spark then schedules itself again, so
	/// the effect repeats every 25 seconds after the first call.
	/// </summary>
	public void Spark()
	{
		GameObject cloneFlame= (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
		Destroy(cloneFlame, 0.00000007f);
		Invoke("Spark", 25);
		
		
	}

	public void StartOldCamera()
	{
		isCameraChange = false;
		enemiesStop = false;
		print ("camera changed");
	}

	public void BulletFire()
	{
		if(Time.time > nextFire)
		{
			isMachineFire=true;
			Transform bulletFire = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;

			// Velocity in local space: 110 forward and 37 down, rotated by the model that aims at
			// the player.
			bulletFire.GetComponent<Rigidbody>().velocity = model.TransformDirection( new Vector3(0, -37, bulletSpeed+100)  ); 
			
			// This stops the new bullet from colliding with the shooter, since it spawns at
			// bulletPosition next to the shooter's collider.
			Physics.IgnoreCollision(bulletFire.GetComponent<Collider>(), GetComponent<Collider>()); 
			Destroy(bulletFire.gameObject, 2.5f);
			
			nextFire = Time.time + fireRate;
			
			countBullets++;
			
			// A burst is 15 shots. For example, at Time.time 12.7 the resume time becomes
			// (int)15.7 = 15, a 2.3 s gap, and truncation keeps every gap between 2 and 3 seconds.
			if(countBullets > 14)
			{
				countBullets =0;
				stopMiniTankFireing = (int)(3+Time.time);
				isMachineFire=false;
			}
			
		}
	}
}
