/*
 * Drives one zombie's chase and attack against the object named Player. Each frame Update picks a
 * branch: freeze while paused, go idle once the static player health is at or below zero, and
 * otherwise, inside the activation distance, either turn and move toward the player or, within
 * attackDist, call Attack. Attack raycasts toward the main camera and, on a Player or MainCamera
 * hit, lowers the static player health at most once every fireRate seconds. Delayed Invoke calls
 * play the attack sounds and clear the flags that stop them being queued twice.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ZombiesAI : MonoBehaviour
{	
	public float attackDist = 5;
	public Transform player;
	public AnimationClip moveAnim;	
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public Transform model;

	Transform _me;
	
	public Transform zombieForDist;	
	public Transform playerForDist;			   
	/// <summary>
	/// Keeps the configured localSpeed so the chase branch can restore it after attacking sets
	/// localSpeed to 0.
	/// </summary>
	float tempspeed;
	public int zombieActivationDistance = 30;
		
	public float localSpeed = 5;
	bool isZombieHit,isZombieRun;
	[System.NonSerialized]
	public static bool isZombieHitPlayer;
	public bool isDrawBloodTexture;
	public Texture bloodTexture;
	private float time = 0;
    private float alpha;

	public PlayerProperties PlayerPropertiesVar;
    float damage = 0.5f;   
	/// <summary>
	/// Earliest Time.time for the next damage tick. With fireRate 0.2 a zombie deals at most five
	/// ticks of 2.5 per second, 12.5 health per second.
	/// </summary>
	float nextFire = 0.0f;
	float fireRate = 0.2f;

    public void Start()
	{
		// Requires a GameObject named Player in the scene; otherwise Find returns null and reading
		// its transform fails.
		player = GameObject.Find("Player").transform;	
		tempspeed = localSpeed;
		if(!_me)
			_me = transform;
						
		// Move and attack loop until stopped while idle plays once; each clip name must exist on
		// the model's Animation.
		model.GetComponent<Animation>()[moveAnim.name].wrapMode = WrapMode.Loop;	
		model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;	

		 bloodTexture = Resources.Load("damage",typeof(Texture)) as Texture;														   
	}
	

	public void Update()
	{
		if(GameController.isPause)
		{			
			model.GetComponent<Animation>().Stop();		
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		else if(PlayerProperties.playerHealth <= 0)
		{			
			model.GetComponent<Animation>().Stop(attackAnim.name);			
			model.GetComponent<Animation>().Play(idleAnim.name);
		}
		else if(Vector3.Distance(playerForDist.position, zombieForDist.position) <= zombieActivationDistance)
		{	
		if(!model.transform.GetComponent<Animation>().IsPlaying("fallBack") || !model.transform.GetComponent<Animation>().IsPlaying("fallToFace"))
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		   
		// While a fall animation plays, the body is frozen completely.
		if(model.transform.GetComponent<Animation>().IsPlaying("fallBack") || model.transform.GetComponent<Animation>().IsPlaying("fallToFace"))
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		// With attackDist 5, a player 6 units away takes the chase branch, and 5 or less takes the
		// attack branch.
		if(Vector3.Distance(_me.position, player.position) > attackDist)
		{	
			if(!model.transform.GetComponent<Animation>().IsPlaying("hit1"))
			{
				if(!model.transform.GetComponent<Animation>().IsPlaying("fallBack"))
				{	
					if(!model.transform.GetComponent<Animation>().IsPlaying("fallToFace"))
					{
						model.GetComponent<Animation>().Stop(attackAnim.name);
						// Forces local Y to 0 so the body stays on its ground plane while moving.
						GetComponent<Rigidbody>().transform.localPosition = new Vector3(GetComponent<Rigidbody>().transform.localPosition.x,0,GetComponent<Rigidbody>().transform.localPosition.z);
						localSpeed = tempspeed;	
													
						isZombieHitPlayer = false;
						
						// Moving ZOMBIE					
						_me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation((player.position - _me.position)), Time.deltaTime * 9);							
						// Keeps only yaw, so the zombie turns about Y without tilting toward a
						// higher or lower player.
						_me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
						// Forward speed in world space; at localSpeed 5 and a 0.02 s frame the
						// step below is 0.1 units.
						Vector3 speed = _me.TransformDirection(0, 0, localSpeed);                             
						GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + speed * Time.deltaTime);												
						model.GetComponent<Animation>().Play(moveAnim.name);	
						
						if(!isZombieRun)
						{							
							isZombieRun = true;							
							Invoke("ZombieRun",0.5f);
						}
					}
				}
			}
		}
		else if(Vector3.Distance(_me.position, player.position) <= attackDist)
		{
			// Speed 0 stops movement; the chase branch restores tempspeed once the player is
			// beyond attackDist.
			localSpeed = 0;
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

	public void Attack()
	{
		// Hit and fall animations take priority; no attack starts while one of them plays.
		if(model.GetComponent<Animation>().IsPlaying("fallBack") || model.GetComponent<Animation>().IsPlaying("fallToFace") || model.GetComponent<Animation>().IsPlaying("hit1"))
			return;

		model.GetComponent<Animation>().Play(attackAnim.name);
		// Layer 1 ranks the attack above layer-0 clips such as the move animation.
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;
			
			isZombieRun = false;	
			
			if(model.GetComponent<Animation>().IsPlaying(attackAnim.name))
			{	
				Vector3 direction = Camera.main.transform.position - transform.position; 
				RaycastHit hitInfo;									
				// Integer Range excludes the upper bound, giving 0 to 4, so the sound branch runs
				// on about one hit in five.
				int ranAttack = UnityEngine.Random.Range(0,5);				
							
					// The ray starts at the zombie and points at the main camera; only the first
					// collider hit is tested, so anything in between stops the bite.
					if(Physics.Raycast(transform.position, direction, out hitInfo))
					{							
							if((hitInfo.collider.tag == "Player" || hitInfo.collider.tag == "MainCamera") && Time.time > nextFire)
							{								
								// One bite every fireRate seconds, whatever the frame rate.
								PlayerProperties.playerHealth -=2.5f;
								nextFire = Time.time + fireRate;
							}							
							if(ranAttack == 0)
							{								
								isZombieHitPlayer = true;											
								
								Vector3 incomingVec = hitInfo.point - transform.position;													
								Vector3 reflectVec = Vector3.Reflect(incomingVec, hitInfo.normal);
									
								Debug.DrawLine (transform.position, hitInfo.point, Color.red);										
								Debug.DrawRay (hitInfo.point, reflectVec, Color.green);		
								
									// Stops further sound Invokes being queued before the pending
									// one runs; ZombieHitPlayer clears the flag.
									if(!isZombieHit)
									{
										isZombieHit = true;											
										Invoke("ZombieHitPlayer",0.5f);
									}
							}							
					}
			}			
	}	

	public void ZombieHitPlayer()
	{
		// Returns 0 or 1, choosing between the two attack clips evenly.
		int zombieHit = UnityEngine.Random.Range(0,2);
		
		if(zombieHit == 0)
			GetComponent<AudioSource>().PlayOneShot(zombieAttack1,2);
		else
			GetComponent<AudioSource>().PlayOneShot(zombieAttack2,2);
		
		isZombieHit = false;
	}

	public void ZombieRun()
	{
	}
	
	public void PlayerHit()
	{   
		GetComponent<AudioSource>().PlayOneShot(playerHit1,2);
	}
	
	public void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}
}
