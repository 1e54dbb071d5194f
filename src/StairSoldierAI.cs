/*
 * Drives an enemy that climbs straight up toward `player` while it is within `attackDist` and
 * `climbUp` is set, then runs along the ground toward `player2` and attacks once within
 * `runDistance` of it. Leaving `attackDist` of `player` clears `climbUp`, and nothing in this
 * class sets it back, so the climb phase cannot resume. If a death clip plays during the climb,
 * gravity and a push take over and `DeathCall` hides the object 2 seconds later. `Attack` flashes
 * a short-lived muzzle effect and raycasts toward `checkHitByEnemy`, drawing debug lines when the
 * ray hits a collider tagged Player.
 */
using UnityEngine;

[System.Serializable]
public class StairSoldierAI : MonoBehaviour {

	public float attackDist = 0.1f;
	public float runDistance = 0.1f;

	public Transform player;
	public Transform player2;
	public Transform target;
	public Transform checkHitByEnemy;

	public AnimationClip moveAnim; 
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;

	public AudioClip zombieFootStep;   
	public AudioClip zombieAttack1;    
	public AudioClip zombieAttack2;	

	public Transform model;

	private float tempspeed;

	public float localSpeed = 4.0f;
	public bool climbUp = true;





	public GameObject flame;
	public GameObject rocketPostion;
	public Transform posGo;


	public virtual void Start() {
		// Saves the Inspector speed, because reaching `player2` sets `localSpeed` to zero.
		tempspeed = localSpeed;
	}

	public virtual void Update () {
		

		
		if(Vector3.Distance(model.position, player.position) <= attackDist && climbUp)
		{
			
			
			// While any of these three death clips plays, the climb stops: gravity is re-enabled,
			// a push along world -X is added, and the object is deactivated 2 seconds later.
			if(GetComponent<Animation>().IsPlaying("Daying_squat")|| GetComponent<Animation>().IsPlaying("Daying_on_back") || GetComponent<Animation>().IsPlaying("Daying_lying"))
			{
				GetComponent<Rigidbody>().useGravity = true;
				GetComponent<Rigidbody>().AddForce(-10,0,0);
				Invoke("DeathCall", 2);
				GetComponent<Animation>().Stop(moveAnim.name); 
			}
			
			else

			{
			

				// Turns a fraction of the remaining angle each frame: at 60 fps, `Time.deltaTime *
				// 9` is about 0.15. The next line zeroes pitch and roll so the model only yaws.
				model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				
				// Climbs along the model's local Y axis, which stays world up as the model only yaws,
				// scaled by localSpeed per second.
				Vector3 direction = model.TransformDirection(0, localSpeed, 0);
				
				GetComponent<Rigidbody>().MovePosition (new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z) + direction * Time.deltaTime);
			}
		}
		
		// This check is the exact complement of the first distance test, so a frame runs either
		// the climb branch or this ground branch, never both.
		if(Vector3.Distance(model.position, player.position) > attackDist)
		{
			// Clearing `climbUp` keeps the climb branch off for the rest of the object's life.
			climbUp = false;
			GetComponent<Animation>().Stop(moveAnim.name);
			GetComponent<Animation>().Play(runAnim.name);
			// Locks height so the run stays at the level reached by the climb.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
		

			// Within `attackDist` of `player2` the soldier holds still. Otherwise it turns and
			// moves along its local forward axis.
			if(Vector3.Distance(model.position, player2.position) <= attackDist)
			{

			}
			else
			{
				model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player2.position - model.position), Time.deltaTime * 9);
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				
				Vector3 direction = model.TransformDirection(0, 0, localSpeed);
				
				GetComponent<Rigidbody>().MovePosition (new Vector3 (GetComponent<Rigidbody>().position.x,GetComponent<Rigidbody>().position.y,GetComponent<Rigidbody>().position.z) + direction * Time.deltaTime);
				
				
			}

			// With the default values, `runDistance` and `attackDist` are both 0.1, so the attack
			// starts in the same frame that movement stops.
			if(Vector3.Distance(model.position, player2.position) <= runDistance)
			{
				target = GameObject.Find("Player").transform;
				Vector3 direction = target.position - transform.position;
				// Scaling the direction by 2 does not change the look rotation. Zeroing `x` and
				// `z` keeps only the yaw-related parts.
				Quaternion quat = Quaternion.LookRotation(direction*2f);					
				checkHitByEnemy = GameObject.Find("Capsule").transform;

				quat.x = 0; quat.z = 0;
				transform.rotation = quat;
				localSpeed = 0;
				GetComponent<Animation>().Stop(runAnim.name);
				Attack();
				// Freezes all motion after attacking, matching the zeroed `localSpeed`.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}

		}
		
	}

	/// <summary>
	/// Scheduled 2 seconds after a death clip is seen during the climb.
	/// </summary>
	public virtual void DeathCall () {
		gameObject.SetActive(false);
	}


	public virtual void Attack () {		
		GameObject cloneFlame = null;
		// The muzzle flash spawns only when the attack clip is not already playing and no death
		// clip is playing. Otherwise cloneFlame stays null.
		if(!model.GetComponent<Animation>().IsPlaying(attackAnim.name) &&  !model.GetComponent<Animation>().IsPlaying("Daying_on_back") && !model.GetComponent<Animation>().IsPlaying("Daying_lying") && !model.GetComponent<Animation>().IsPlaying("Daying_squat"))
			cloneFlame = (GameObject)Instantiate (flame,posGo.transform.position, posGo.transform.rotation);
		// Layer 1 makes the attack clip take precedence over clips on the default layer 0.
		model.GetComponent<Animation>()[attackAnim.name].layer = 1;
		model.GetComponent<Animation>().Play(attackAnim.name);
		// The flash lives 0.07 seconds.
		Destroy (cloneFlame, 0.07f);
		
		GetComponent<Animation>().CrossFade (idleAnim.name, 0.2f);
		
		model.GetComponent<Animation>().Stop(idleAnim.name);
		
		
		Vector3 dir = checkHitByEnemy.transform.position - transform.position;
		RaycastHit hit;
		int randomNum = Random.Range (0,5); 
		
		// The ray starts at this object and aims at `checkHitByEnemy`. Only the first collider hit
		// counts, and it must carry the Player tag. The red line and green reflected ray appear
		// only as debug drawing.
		if (Physics.Raycast (transform.position, dir, out hit))
		{
			if(hit.collider.tag == "Player")
			{
				Vector3 incomingVec = hit.point - transform.position;
				Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);				
				Debug.DrawLine (transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectVec, Color.green);
			}
		}



	}
}
