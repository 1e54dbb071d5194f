using UnityEngine;

[System.Serializable]
public class GunJS : MonoBehaviour
{
	public BulletJS bullet;
	public float bulletSpeed = 60;
	// Set once the player has fired; CodeActivation wakes its enemy on it.
	[System.NonSerialized]
	public static bool ShootBool;

	public virtual void Start ()
	{
		// Static, so it outlives a scene load.
		ShootBool = false;
	}

	public virtual void Update ()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			BulletJS shot = (BulletJS) Instantiate(bullet, transform.position, transform.rotation);
			shot.Init(this);
			shot.GetComponent<Rigidbody>().velocity = transform.TransformDirection(0, 0, bulletSpeed);
			ShootBool = true;
		}
	}
}
