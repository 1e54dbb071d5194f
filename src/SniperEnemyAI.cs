/*
 * Drives a sniper enemy that aims at the player and hits them with a raycast rather than with
 * bullets. Update compares player distances with enemyActivationDistance and sniperOutRange to
 * choose between attacking, pointing the gun on layer 2, or freezing in place with the gun pointed
 * on layer 3. Attack plays the attack clip, spawns a muzzle flame and turns the model toward the
 * player. While that clip plays, it casts a ray that lowers GameController.playerHealth when it
 * strikes an object tagged Player1. The static flags isCameraChange and enemiesStop are shared by
 * every instance; Start sets them and StartOldCamera clears them.
 */
using UnityEngine;
using System;

[Serializable]
public class SniperEnemyAI : MonoBehaviour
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


    //bullet

    public AudioClip enemyAudio;

    /// <summary>
    /// nextFire and fireRate limit health loss to one 0.3 hit every 0.2 s, at most 1.5 health per
    /// second of unbroken aim.
    /// </summary>
    private float nextFire = 0.0f;
    private float fireRate = 0.2f;
    private float bulletSpeed = 10.0f;
    private int stopMiniTankFireing;
    private int countBullets = 0;
    private bool isMachineFire = false;
    public  PlayerFire1 SPlayerRotation;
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

    //----
    float tempspeed;
    public float localSpeed = 5.0f;
    public float attackDist = 5;
    float time;
    float alpha;
    /// <summary>
    /// Inner radius: past it and within enemyActivationDistance the sniper attacks; inside it,
    /// measured from this object, it only points the gun.
    /// </summary>
    public float sniperOutRange;

    bool isZombieHit = false;
    bool isZombieRun = false;
    [NonSerialized]
    public static bool isZombieHitPlayer = false;
    public bool isDrawBloodTexture = false;
    /// <summary>
    /// Static, so one value is shared by every SniperEnemyAI; each instance's Start sets it again.
    /// </summary>
    [NonSerialized]
    public static bool isCameraChange = false;
    [NonSerialized]
    public static bool enemiesStop = false;
    public Texture bloodTexture;
    /// <summary>
    /// Per instance here, unlike the static value of the same name on SandbagEnemyAI.
    /// </summary>
    public int enemyActivationDistance = 30;
    public GameObject flame;
    public GameObject camera1 ;
    public GameController PlayerPropertiesVar;
    private float damage = 0.5F;


    // Use this for initialization
    public virtual void Start()
    {  
        isCameraChange = true;
        enemiesStop = false;
        //player
        player = GameObject.Find("PLAYER").transform;
        tempspeed = localSpeed;
        if (!_me)
            _me = transform;
        model.GetComponent<Animation>()[fireReadyAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
       
        bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
    }

    public virtual void Update()
    {
        // Both distances use the marker transforms; with activation 30 and sniperOutRange 10, a
        // player 20 units away takes this branch.
        if(Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance && Vector3.Distance(playerForDist.position, enemyForDist.position) > sniperOutRange) ///sniper fire 
        {
            print("first if");
            if ((model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name) ==false) && (model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name) ==false))
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;

            if ((model.transform.GetComponent<Animation>().IsPlaying(dyingOnBackAnim.name)) || (model.transform.GetComponent<Animation>().IsPlaying(dyingOnBeltAnim.name)))
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;
                // Clears the static blood flag on MIniTanksBulletCollision while this sniper is
                // dying.
                MIniTanksBulletCollision.isDrawBloodTexture = false;
            }

              
            // While an aiming clip plays, this frame only stops it; the attack check runs on a
            // later frame once neither clip is playing.
            if (((model.transform.GetComponent<Animation>().IsPlaying(pointingGunAnim.name)) || (model.transform.GetComponent<Animation>().IsPlaying(fireReadyAnim.name))))
            {
                model.GetComponent<Animation>().Stop(pointingGunAnim.name);
                model.GetComponent<Animation>().Stop(fireReadyAnim.name);
            }              
            else if (Vector3.Distance(_me.position, player.position) <= attackDist)
            {
                print("second if");
                localSpeed = 0;
                // Attack is skipped during the dying clips; the body is frozen either way.
                if (((model.GetComponent<Animation>().IsPlaying("Daying_on_belt") ==false) && (model.GetComponent<Animation>().IsPlaying("Daying_on_back") ==false)))
                    Attack();


                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;

            }
            else
            {
                print("last else");
                // Layer -1 ranks the attack clip below the default layer, so other clips override
                // it.
                model.GetComponent<Animation>()[attackAnim.name].layer = -1;
                localSpeed = tempspeed;
            }
        }
        else if(Vector3.Distance(_me.position, player.position) <= sniperOutRange) ///sniper pointing gun 
        {

            // Layer 2 ranks pointing above the attack clip's layer 1.
            model.GetComponent<Animation>()[pointingGunAnim.name].layer = 2;

            if (((model.GetComponent<Animation>().IsPlaying("Daying_on_back") ==false)))
                model.GetComponent<Animation>().Play(pointingGunAnim.name);
        }
        else
        {
            // Beyond activation range the body is frozen while the gun is still pointed, here on
            // layer 3.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;

            model.GetComponent<Animation>()[pointingGunAnim.name].layer = 3;
            if (((model.GetComponent<Animation>().IsPlaying("Daying_on_back") ==false)))
                model.GetComponent<Animation>().Play(pointingGunAnim.name);
        }
    }

    public virtual void Attack()
    {
        // Hit and fall clips block the whole attack, the shot included.
        if ((model.GetComponent<Animation>().IsPlaying("fallBack")) || (model.GetComponent<Animation>().IsPlaying("fallToFace")) || (model.GetComponent<Animation>().IsPlaying("hit1")))
            return;
        model.GetComponent<Animation>().Play(attackAnim.name);
        GameObject clone = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

        Destroy(clone, 0.00000007f);
        
        model.GetComponent<Animation>()[attackAnim.name].layer = 1;

        // Closes a share of the remaining angle toward the player each frame, 15% at 60 fps, then
        // keeps only yaw.
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

        if (isZombieHit ==false)
        {
            isZombieHit = true;
            Invoke("ZombieHitPlayer", 1);
        }

       
        // The ray is cast only once the attack clip is actually playing, so anything that stops
        // the clip also stops the shot.
        if(model.GetComponent<Animation>().IsPlaying(attackAnim.name))
        {
            // Direction is taken from the unraised position, so the ray runs parallel to the
            // pivot-to-player line, 0.5 units higher.
            Vector3 dir = (player.position - transform.position);
            RaycastHit hit;
            if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), dir, out hit))
            {
                // One shot every fireRate seconds, whatever the frame rate.
                if (hit.collider.tag == "Player1" && Time.time > nextFire)
                {
                    GameController.playerHealth -= 0.3f;
                    nextFire = Time.time + fireRate;
                }
                // Set on any ray hit, whatever the tag of the collider struck.
                isZombieHitPlayer = true;

                // incomming and reflected feed only the debug drawing below, which shows in the
                // editor's Scene view.
                Vector3 incomming = hit.point - transform.position;
                // Calculate the reflection direction along the plane's normal.
                Vector3 reflected = Vector3.Reflect(incomming, hit.normal);
                // Draw a line from the point of impact to the hit.
                UnityEngine.Debug.DrawLine(transform.position, hit.point, Color.red);
                // Draw another line in the direction the bullet would have travelled if not reflected.
                UnityEngine.Debug.DrawRay(hit.point, reflected, Color.green);

                if (isZombieHit ==false)
                {
                    isZombieHit = true;
                    Invoke("ZombieHitPlayer", 1);
                }


            }
        }
    }

    public virtual void ZombieHitPlayer()
    {
        // Integer Range excludes its maximum, so each of the two clips is picked half the time.
        int i = UnityEngine.Random.Range(0, 2);
        if (i == 0)
            GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2);
        else
            GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2);
        isZombieHit = false;
    }


    public virtual void ZombieRun()
    {
    }
    public virtual void PlayerHit()
    {
        transform.GetComponent<AudioSource>().PlayOneShot(playerHit1, 2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }

    /// <summary>
    /// Reschedules itself every 25 seconds, so one call keeps spawning the flame.
    /// </summary>
    public virtual void Spark()
    {
       GameObject clone = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

        Destroy(clone, 0.00000007f);
        Invoke("Spark", 25);
    }

    /// <summary>
    /// Clears both static flags, and with them the value every instance sees.
    /// </summary>
    public virtual void StartOldCamera()
    {
        isCameraChange = false;
        enemiesStop = false;
        print("camera changed");
    }
    public virtual void Main()
    {
    }
}
