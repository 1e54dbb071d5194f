/*
 * Drives a stationary-gun enemy by polling distance every frame: when the player is within the
 * shared activation range it turns toward the player and moves forward until within attackDist,
 * then plays the attack, starts a repeating muzzle flame and raycasts at the player to take
 * health. Start must run before Update, since it finds the "Player" object, caches the base speed
 * and fills _me. Pause and player health are read from the static GameController.isPause and
 * PlayerProperties.playerHealth, and the static isZombieHitPlayer is shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class StaticSandbagEnemyAI : MonoBehaviour 
{
	//For Animations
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
	
	
	//For Audios
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	
	
	//Zombie moving vars
	public Transform player;
	public Transform model;    // The visible "model" child.
	private Transform _me;     // The transform attached to this GameObject.
	public Transform enemyForDist;
	public Transform playerForDist;
	public Transform checkHitByEnemy;
	public Transform flamePos;
	
	/// <summary>
	/// Base speed saved in Start; Attack runs with localSpeed at 0, and the chase branch restores
	/// it from here.
	/// </summary>
	private float tempspeed;
	public float localSpeed = 5.0f;
	public float attackDist = 5;
	/// <summary>
	/// Static, so one value applies to every instance; Update compares it with the distance between
	/// playerForDist and enemyForDist, not between the root transforms.
	/// </summary>
	public static int enemyActivationDistance = 30;
	
	
	float time = 0.0f;
	float alpha = 0.0f;
	bool isZombieHit = false;
	bool isZombieRun = false; 
	/// <summary>
	/// Static and shared, so any instance chasing clears it and any instance whose ray hits sets
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static bool isZombieHitPlayer=false;
	
	public bool isDrawBloodTexture;
	public Texture bloodTexture;
	
	public GameObject flame;
	
	public PlayerProperties PlayerPropertiesVar;
	
	float damage = 0.5f;
	/// <summary>
	/// Time.time after which the next ray hit can take health.
	/// </summary>
	float nextFire = 0.0f;
	/// <summary>
	/// With 0.4 per hit, at most five hits and 2 health per second.
	/// </summary>
	float fireRate = 0.2f;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// Looked up by name; if no object is named "Player", reading .transform throws.
		player = GameObject.Find("Player").transform;
		
		tempspeed = localSpeed;
		
		if(!_me)
			_me = transform;

		// Walk and attack loop until stopped; idle plays once and holds.
		model.GetComponent<Animation>()[walkAnim.name].wrapMode = WrapMode.Loop;
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;	
		
		// Loads "damage" from a Resources folder; the field is null if no such texture exists.
		bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
	}
	
	public virtual void Update()
	{
		// Checked in order: pause stops everything and freezes the body, a dead player only swaps
		// attack for idle, and out of range freezes the body.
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
		//Check for Enemy Activation Range
		else if(Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{
			if(!model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || !model.GetComponent<Animation>().IsPlaying("Daying_on_back") || !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationZ;
			
			// Any death clip playing replaces the constraints just set with a full freeze.
			if(model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			
			if(Vector3.Distance(_me.position, player.position) > attackDist)
			{
				if (!model.GetComponent<Animation>().IsPlaying("Daying_on_belt") && !model.GetComponent<Animation>().IsPlaying("Daying_on_back") && !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") && !model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
				{
					model.GetComponent<Animation>().Stop(attackAnim.name);
					// Snaps local Y to 0 each chase frame, pinning the height relative to the
					// parent.
					gameObject.GetComponent<Rigidbody>().transform.localPosition = new Vector3 (gameObject.GetComponent<Rigidbody>().transform.localPosition.x, 0 , gameObject.GetComponent<Rigidbody>().transform.localPosition.z);
					
					localSpeed = tempspeed;
				
					isZombieHitPlayer = false;
		
					// Turns a fraction deltaTime*9 of the remaining angle, e.g. about 0.15 per
					// frame at 60 fps; the next line removes pitch and roll so it turns only
					// around Y.
					model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime *9);
		   			
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
					// Forward in the model's facing; at 5 units per second and a 0.02 s frame,
					// MovePosition advances 0.1 units.
					Vector3 speed = model.TransformDirection(0, 0, localSpeed);
					GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + speed * Time.deltaTime);
	       
		   			model.GetComponent<Animation>().Play(runAnim.name);
					
					// Guard so ZombieRun is scheduled once per chase; Attack clears the flag.
					if(!isZombieRun)
					{
						isZombieRun = true;
					  	Invoke("ZombieRun", 0.5f);
					}
				}
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist)//Attack Booom !!!
			{
				// Zero speed makes Attack's MovePosition leave the body in place.
				localSpeed = 0;
				if(model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") || model.GetComponent<Animation>().IsPlaying("MG_Die_on_back"))
					model.GetComponent<Animation>().Stop(attackAnim.name);
				
				Attack();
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
	/// Runs every frame while within attackDist and skips the attack while a death clip or "hit1"
	/// plays.
	/// </summary>
	public virtual void Attack()
	{
		if (model.GetComponent<Animation>().IsPlaying("Daying_on_belt") || model.GetComponent<Animation>().IsPlaying("Daying_on_back") || model.GetComponent<Animation>().IsPlaying("hit1"))
			return;
		
		//Attack
		model.GetComponent<Animation>().Play(attackAnim.name);
		
		// Called on every attack frame; Spark reschedules itself, so only the first one starts it.
		if(!IsInvoking("Spark"))
			Invoke("Spark", 0.5f);
		
		// Layer 1 outranks the default layer 0 when clips blend.
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;
		
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime *9);
			
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		Vector3 speed = model.TransformDirection(0, 0, localSpeed);
		GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + speed * Time.deltaTime);
			
		model.GetComponent<Animation>().Play(runAnim.name);
			
		// Cleared so the next chase schedules ZombieRun again.
		isZombieRun = false;
		
		RaycastHit hit;
		
		//For hitting on player
		if(model.GetComponent<Animation>().IsPlaying(attackAnim.name))
		{		
			Vector3 targetDirection = player.position - transform.position;
			// Starts half a unit above the pivot and aims at the player's pivot with no length
			// limit; only the first collider hit counts.
			if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0), targetDirection, out hit))
			{
				// Either tag counts as the player. Each hit removes 0.4 health, one hit every fireRate
				// seconds, whatever the frame rate.
				if((hit.collider.tag == "Player" || hit.collider.tag == "MainCamera") && Time.time > nextFire)
				{
					//For player health
					PlayerProperties.playerHealth -= 0.4f;
					nextFire = Time.time + fireRate;
				}
				
				// Set on any ray hit, including walls, not only on the player.
				isZombieHitPlayer = true;
				
				//Vector from "Ray Source to HitPoint", so we can get Reflection Angle.
				Vector3 reflectVector = hit.point - transform.position;
				
				//Compute for Reflection Angle, using previous computed Reflect Vector and Normal Vector coming from the Surface Struck by the Ray (HitPoint).
				Vector3 reflectAngle = Vector3.Reflect(reflectVector, hit.normal);
				
				//Visualization of the Reflection.
				//Visualize Ray Source to HitPoint. Also visualize that the hitObject.
				Debug.DrawLine(transform.position, hit.point, Color.red); //RED: Ray Source to HitPoint.
				Debug.DrawRay(hit.point, reflectAngle, Color.green); //GREEN: Reflection Angle.
				
				// ZombieHitPlayer clears isZombieHit after its sound, so the attack sound plays at
				// most about once per second.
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
		// The upper bound is exclusive for ints, so this is 0 or 1 with equal chance.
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
		// Only this method clears the flag; nothing in this class sets it.
		isDrawBloodTexture = false;
	}
	
	//Zombie Run Sound
	public virtual void ZombieRun()
	{
	}
	
	
	//Minigun spark
	public virtual void Spark()
	{
		// Spawns the flame at flamePos's position and rotation.
		GameObject tempFlame = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        // The delay is a tiny fraction of a frame, so the flash is removed almost at once.
        Destroy(tempFlame, 0.00000007f);
        print("Spark");
		// Repeats every 25 seconds, and nothing here cancels it, so it keeps running after the
		// player leaves range; Attack's IsInvoking check then sees the pending call and schedules
		// no second chain.
		Invoke ("Spark",25);
	}
	
	
}
