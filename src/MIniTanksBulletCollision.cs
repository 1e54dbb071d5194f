using UnityEngine;

[System.Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
	// playerDamagTexture draws the damage texture while this is set; the enemies clear it.
	[System.NonSerialized]
	public static bool isDrawBloodTexture;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "MainCamera")
			isDrawBloodTexture = true;
	}
}
