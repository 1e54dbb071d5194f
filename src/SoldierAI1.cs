/*
 * Drives an enemy soldier that turns toward and fires at the player once the player comes within
 * attackDist of the model, and otherwise walks. Start saves the walking speed, mutes the
 * "EnemyFireSound" source and schedules EnemySound to unmute it. Update checks the distance each
 * frame and either calls Attack or restores the speed.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierAI1 : MonoBehaviour
{
    public float attackDist = 40;

    public Transform player;
    public Transform target;
    public Transform checkHitByEnemy;

    public AnimationClip moveAnim;

    public AnimationClip attackAnim;

    public AnimationClip idleAnim;

    public AudioClip zombieFootStep;

    public AudioClip zombieAttack1;

    public AudioClip zombieAttack2;

    public Transform model;

    /// <summary>
    /// Holds the localSpeed set in Start, so Update can restore it after an attack has set
    /// localSpeed to zero.
    /// </summary>
    private float tempspeed;

    public float localSpeed = 0.8f;

    public GameObject flame;

    public GameObject rocketPostion;

    public Transform posGo;

    public virtual void Start()
    {
        tempspeed = localSpeed;
        model.GetComponent<Animation>()[moveAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Once;
        // The mute on the next line runs first, so enemy fire sound stays silent for the first
        // three seconds.
        Invoke("EnemySound", 3);
        GameObject.Find("EnemyFireSound").GetComponent<AudioSource>().mute = true;
    }
    public virtual void Update()
    {
        // Attack range is attackDist measured from the model. Inside it the soldier attacks every
        // frame and its rigidbody is frozen. Outside it walking speed comes back from tempspeed.
        if (Vector3.Distance(model.position, player.position) <= attackDist)
        {
            print("here");
            target = GameObject.Find("Player").transform;
            Vector3 targetDir = target.position - transform.position;
            Quaternion targetRot = Quaternion.LookRotation(targetDir * 2f);
            checkHitByEnemy = GameObject.Find("Capsule").transform;

            // Zeroing the quaternion's x and z parts leaves only y and w, a rotation about the
            // vertical axis, so the soldier does not tilt toward the player.
            targetRot.x = 0;
            targetRot.z = 0;
            transform.rotation = targetRot;
            localSpeed = 0;
            Attack();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            // Layer -1 sits below the layer 1 that Attack sets, so the attack clip stops taking
            // priority once the player leaves range.
            model.GetComponent<Animation>()[attackAnim.name].layer = -1;
            localSpeed = tempspeed;
        }
    }
    public virtual void Attack()
    {
        GameObject obj = null;
        // A flame is spawned only when neither the attack clip nor a dying clip is playing.
        // Otherwise obj stays null.
        if (!model.GetComponent<Animation>().IsPlaying(attackAnim.name) && !model.GetComponent<Animation>().IsPlaying("Daying_on_belt") && !model.GetComponent<Animation>().IsPlaying("MRG_Daying_squat") && !model.GetComponent<Animation>().IsPlaying("Daying_squat"))
            obj = UnityEngine.Object.Instantiate(flame, posGo.transform.position, posGo.transform.rotation) as GameObject;
        model.GetComponent<Animation>()[attackAnim.name].layer = 1;
        model.GetComponent<Animation>().Play(attackAnim.name);
        // The spawned flame lives for 0.07 seconds.
        UnityEngine.Object.Destroy(obj, 0.07f);
        GetComponent<Animation>().CrossFade(idleAnim.name, 0.2f);
        model.GetComponent<Animation>().Stop(idleAnim.name);
        var targetDir = checkHitByEnemy.transform.position - transform.position;
        RaycastHit hit;
        int rand = UnityEngine.Random.Range(0, 5);
        // Casts from the soldier toward the "Capsule" object. Debug lines are drawn only when the
        // first collider hit is tagged "Player".
        if (Physics.Raycast(transform.position, targetDir, out hit) && hit.collider.tag == "Player")
        {
            Vector3 incomingVec = hit.point - transform.position;

            Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);

            Debug.DrawLine(transform.position, hit.point, Color.red);

            Debug.DrawRay(hit.point, reflectVec, Color.green);
        }
    }
    public virtual void EnemySound()
    {
        GameObject.Find("EnemyFireSound").GetComponent<AudioSource>().mute = false;
    }
    public virtual void Main()
    {
    }
}
