using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("ControlFreak-Demos-JS/BulletJS")]
public class BulletJS : MonoBehaviour
{
    private GunJS gun;

    public float maxLifetime = 20f;

    private float lifetime;

    public GameObject bloodPrefab;

    public virtual void Init(GunJS gun)
    {
        this.gun = gun;
        lifetime = 0;
    }

    public virtual void FixedUpdate()
    {
        lifetime += Time.deltaTime;

        // Inside FixedUpdate deltaTime is the fixed step, so with a 0.02s step the bullet lives
        // about 1000 steps before 20s is exceeded.
        if (!(lifetime <= maxLifetime))
        {
            Destroy(gameObject);
        }
    }
    
    public virtual void OnTriggerEnter(Collider objectHit)
    {
        if (objectHit.GetComponent<Collider>().tag == "Enemy")
        {
            Debug.Log("check");
            objectHit.gameObject.GetComponent<Animation>()["fallBack"].layer = 12;
            objectHit.gameObject.GetComponent<Animation>()["fallBack"].wrapMode = WrapMode.ClampForever;
            // play the animation and stick on the last frame and clamp it
            objectHit.gameObject.GetComponent<Animation>().Play("fallBack", PlayMode.StopAll);
            // Instantiate an impact effect and destroy the hit object in 2 seconds
            Instantiate(bloodPrefab, objectHit.transform.position,
                objectHit.transform.rotation);
            Destroy(objectHit.gameObject, 2f);
            ((GameController) FindObjectOfType(typeof(GameController))).kill();
            // No longer counted or scored while it falls.
            objectHit.tag = "Untagged";
            // Destroy the bullet
            Destroy(this.gameObject);
            // Destroy waits until the frame ends, so the score is still added.
            GameController.Score = GameController.Score + 2;
        }

        // Any trigger contact removes the bullet, whether or not it hit an enemy.
        Destroy(this.gameObject);
    }
    public virtual void Main()
    {
    }
}
