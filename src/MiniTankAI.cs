/*
 * Aims the tank at the player and fires bursts while the game is unpaused, the player is alive and
 * playerForDist is within attackDist. Update turns the tank and calls BulletFire, which spaces
 * shots by fireRate and, after fifteen shots, sets stopMiniTankFireing so Update holds fire for
 * about three seconds.
 */
using UnityEngine;

[System.Serializable]
public class MiniTankAI : MonoBehaviour {
	
	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	private float nextFire;
	private float fireRate = 0.2f;
	private float bulletSpeed = 70.0f;
	public float attackDist;
	public Transform playerForDist;
	private int stopMiniTankFireing;
	private int countBullets;
	private bool isMachineFire;
	
	public PlayerFire1 SPlayerRotation;
	
	// Update is called once per frame
	public virtual void Update () {
		if(!GameController.isPause && !(Vector3.Distance(playerForDist.position, this.transform.position) >= attackDist) && PlayerProperties.playerHealth > 0) {
			// Target
			Vector3 target = GameObject.Find("Player").transform.position;
			
			// LookRotation takes the vector from player to tank, and Slerp by 2 × deltaTime turns
			// the tank only part way each frame.
			Vector3 targetRotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(this.transform.position - target), (2) * Time.deltaTime).eulerAngles;
			targetRotation.x = 270; targetRotation.z = 0;
			this.transform.rotation = Quaternion.Euler(targetRotation);
			
			if(Time.time > stopMiniTankFireing) Invoke("BulletFire", 0); 
		}
	}
	
	public virtual void BulletFire () {
		if(Time.time > nextFire) {
			
			isMachineFire = true;
			Transform bulletClone = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			// Speed is 70 + 100 = 170 along the tank's local Y axis.
			bulletClone.GetComponent<Rigidbody>().velocity = transform.TransformDirection( new Vector3(0,bulletSpeed + 100,0));
			Physics.IgnoreCollision(bulletClone.GetComponent<Collider>(), GetComponent<Collider>());
			             				
			Destroy(bulletClone.gameObject, 2.5f);
			
			nextFire = Time.time + fireRate;
			countBullets++;
			
			// The fifteenth shot resets the count, so a burst is fifteen shots 0.2 s apart.
			if(countBullets > 14) {
				countBullets = 0;
				stopMiniTankFireing = (int)(3 + Time.time);
				isMachineFire = false;
			}	
		} 
	}
	
}
