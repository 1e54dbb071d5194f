/*
 * Drives an enemy that chases the player and fires bursts of rigidbody bullets once close. Start
 * caches the player and its own transform and sets clip wrap modes. Each frame, Update chooses
 * from the pause flag, the player's health and two distances whether to move the body toward the
 * player or call Attack. Attack schedules BulletFire, which spawns bullets in bursts of fifteen
 * gated by nextFire and stopMiniTankFireing, and latches isZombieHit so ZombieHitPlayer plays an
 * attack sound at most about once a second. Rigidbody constraints are rewritten every frame to
 * freeze the body whenever it is not chasing.
 */
using UnityEngine;
using System;

[Serializable]
public class SandbagEnemyAI : MonoBehaviour
{
  

    /// <summary>
    /// Clip names are keys into the model's Animation component; Start indexes walkAnim, attackAnim
    /// and idleAnim, so those states must exist there.
    /// </summary>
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


    //bullet
    public GameObject damageGO;
    /// <summary>
    /// Prefab cloned by BulletFire; each clone needs a Rigidbody for its velocity and a Collider
    /// for the self-collision ignore.
    /// </summary>
    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;

    /// <summary>
    /// Earliest Time.time for the next bullet; BulletFire moves it fireRate (0.2 s) ahead after
    /// each shot, capping fire at five bullets a second.
    /// </summary>
    private float nextFire = 0.0f;
    private float fireRate = 0.2f;
    private float bulletSpeed = 10.0f;
    /// <summary>
    /// Whole-second time until which Attack skips BulletFire; set at the end of each fifteen-bullet
    /// burst.
    /// </summary>
    private int stopMiniTankFireing;
    private int countBullets = 0;
    private bool isMachineFire = false;
    /// <summary>
    /// Static, so one value is shared by every instance; Update compares the marker distance
    /// against it.
    /// </summary>
    [NonSerialized]
    public static int enemyActivationDistance = 50;
    // bullet end here
    public  PlayerFire1 SPlayerRotation;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public AudioClip playerHit1;
    public AudioClip playerHit2;

    public Transform player;
    public Transform model;
    Transform _me;
    /// <summary>
    /// Activation range is measured between enemyForDist and playerForDist, while attack range uses
    /// this object and player, so the two checks can use different points.
    /// </summary>
    public Transform enemyForDist;
    public Transform playerForDist;
    public Transform checkHitByEnemy;
    public Transform flamePos;
    //----
    float tempspeed;
    /// <summary>
    /// Chase speed in units per second; tempspeed keeps the inspector value so Update can restore
    /// it after attacking sets it to zero.
    /// </summary>
    public float localSpeed = 5.0f;
    public float attackDist = 5;
    float time;
    float alpha;
    bool isZombieHit = false;
    bool isZombieRun = false;
    [NonSerialized]
    public static bool isZombieHitPlayer = false;
    public bool isDrawBloodTexture = false;
    public Texture bloodTexture;
    public GameObject flame;

    public PlayerProperties PlayerPropertiesVar;
    private float damage = 0.5F;


    // Use this for initialization
    public virtual void  Start()
    {
        // Find returns null if no active object is named Player, in which case .transform throws
        // here.
        player = GameObject.Find("Player").transform;
        tempspeed = localSpeed;
        if (!_me)
            _me = transform;
        // Walk and attack loop until stopped; idle plays once, which is what Update uses when the
        // player's health reaches zero.
        model.GetComponent<Animation>()[walkAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;

        bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
    }

    // Update is called once per frame
    public virtual void Update()
    {

        // While paused, all animation stops and position and rotation are frozen so physics cannot
        // move the body.
        if (GameController.isPause)
        {
            model.GetComponent<Animation>().Stop();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;
        }
        else
        {
            // Once the player is dead, the enemy drops its attack and idles, skipping every
            // distance check.
            if (PlayerProperties.playerHealth <= 0)
            {
                model.GetComponent<Animation>().Stop(attackAnim.name);
                model.GetComponent<Animation>().Play(idleAnim.name);
            }
            else
            {

                if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
                {
                    // With OR the condition is true unless all the dying clips play at once, so in
                    // practice this branch nearly always runs. The next check then
                    // refreezes the body whenever any dying clip is playing.
                    if ((model.GetComponent<Animation>().IsPlaying("Daying_on_belt") ==false) || (model.GetComponent<Animation>().IsPlaying("Daying_on_back") ==false) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") ==false) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") ==false))
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;

                    if ((model.GetComponent<Animation>().IsPlaying("Daying_on_belt")) || (model.GetComponent<Animation>().IsPlaying("Daying_on_back")) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back")) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back")))
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;

                    // Cleared every active frame; only Attack turns it back on, so the overlay
                    // shows just on frames in which an attack runs.
                    damageGO.SetActive(false);

                    if (Vector3.Distance(_me.position, player.position) > attackDist)
                    {
                       if((model.GetComponent<Animation>().IsPlaying("Daying_on_belt") ==false) && (model.GetComponent<Animation>().IsPlaying("Daying_on_back") ==false) && (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") ==false) && (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back") ==false))
                        { 
                        model.GetComponent<Animation>().Stop(attackAnim.name);
                        // Pins local height to zero on each chase frame so the body stays level
                        // with its parent.
                        GetComponent<Rigidbody>().transform.localPosition = new Vector3(transform.localPosition.x,0, transform.localPosition.z);
                        //walking
                        localSpeed = tempspeed;


                        isZombieHitPlayer = false;
                        // Slerp with Time.deltaTime * 9 closes a share of the remaining angle each
                        // frame: at 60 fps t is 0.15, so 15% of the gap closes per frame.
                        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
                        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
                        // Forward vector of length localSpeed in the model's facing; scaled by
                        // deltaTime below, 5 units/s at 60 fps moves about 0.083 units a frame.
                        var motion = model.TransformDirection(0, 0, localSpeed);
                        GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + (motion * Time.deltaTime));

                        // The flag makes the ZombieRun call scheduled once per chase stretch;
                        // Attack clears it again.
                        if (isZombieRun ==false)
                        {
                            isZombieRun = true;
                            Invoke("ZombieRun", 0.5f);
                        }

                        }
                        damageGO.SetActive(false);
                    }
                    else if (Vector3.Distance(_me.position, player.position) <= attackDist)
                    {
                            // Zero speed makes the move inside Attack add nothing, so the enemy
                            // stands while firing.
                            localSpeed = 0;
                            if ((model.GetComponent<Animation>().IsPlaying("Daying_on_belt")) || (model.GetComponent<Animation>().IsPlaying("Daying_on_back")) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back")) || (model.GetComponent<Animation>().IsPlaying("MG_Die_on_back")) )
                                model.GetComponent<Animation>().Stop(attackAnim.name);
            
                            else
                                Attack();


                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;
                    }
                    else
                    {
                        damageGO.SetActive(false);
                        model.GetComponent<Animation>()[attackAnim.name].layer = -1;
                        //walking
                        localSpeed = tempspeed;
                    }
                }
                else
                {
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePosition;

                }
               
            }
    }     
       
    }

    public virtual void Attack()
    {
        // Example: a burst ending at Time.time 12.7 stores 15, so firing resumes about 2.3 seconds
        // later.
        if (Time.time > stopMiniTankFireing)
        {
            Invoke("BulletFire", 0);


        }
        // Bullets are fired before this check, so firing continues while a hit clip plays; Update
        // does not call Attack while a dying clip plays.
        if ((model.GetComponent<Animation>().IsPlaying("Daying_on_belt")) || (model.GetComponent<Animation>().IsPlaying("Daying_on_back")) || (model.GetComponent<Animation>().IsPlaying("hit1")))
            return;
        // Layer 1 ranks above the default layer 0, so the attack clip overrides lower-layer clips
        // such as walking.
        model.GetComponent<Animation>().Play(attackAnim.name);
        model.GetComponent<Animation>()[attackAnim.name].layer = 1;

        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
        var motion = model.TransformDirection(0, 0, localSpeed);
        GetComponent<Rigidbody>().MovePosition(new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z) + (motion * Time.deltaTime));

        isZombieRun = false;
        // ZombieHitPlayer runs one second later and clears the latch, so attack sounds play at
        // most about once a second however many frames Attack runs.
        if (isZombieHit ==false)
        {
            isZombieHit = true;
            Invoke("ZombieHitPlayer", 1);
        }


        // red blood texture
        damageGO.SetActive(true);


    }

    public virtual void ZombieHitPlayer()
    {
        // Integer Range excludes its maximum, so i is 0 or 1 and each attack clip has an even
        // chance; volume scale 2 doubles the clip's loudness.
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
        transform.GetComponent<AudioSource>().PlayOneShot(playerHit1,2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }
    public virtual void Spark()
    {
        // Reschedules itself 25 seconds later, so one call keeps spawning the flame on that cycle.
        GameObject clone = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

        Destroy(clone, 0.00000007f);
        print("Spark");
        Invoke("Spark", 25);
    }
    #region bullet
    public virtual void BulletFire()
    {

        // Attack requests a shot every frame; this gate spaces real shots 0.2 s apart.
        if (Time.time > nextFire)
        {
            isMachineFire = true;
            Transform bulletClone =  UnityEngine.Object.Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
            // Local velocity (-4, 0, 110) turned to world space: mostly forward, slightly to the
            // left of the model that aims at the player.
            bulletClone.GetComponent<Rigidbody>().velocity = model.TransformDirection(new Vector3(-4, 0, bulletSpeed + 100));
            // Keeps the new bullet from colliding with this enemy's own collider at the muzzle.
            Physics.IgnoreCollision(bulletClone.GetComponent<Collider>(), GetComponent<Collider>(), true);
            // Each bullet is removed 2.5 s after spawning; at about 110 units/s that is roughly
            // 275 units of travel.
            UnityEngine.Object.Destroy(bulletClone.gameObject, 2.5f);
            nextFire = Time.time + fireRate;
            countBullets++;
            // After 15 shots the counter resets and a pause begins; 14 gaps of 0.2 s make a burst
            // of about 2.8 seconds.
            if (countBullets > 14)
            {
                countBullets = 0;
                // The int cast drops the fraction of Time.time, so the pause lasts between 2 and 3
                // seconds.
                stopMiniTankFireing = (int)(3 + Time.time);
                isMachineFire = false;
            }



        }


    }
    #endregion

    public virtual void Main()
    {
    }
}
