// Stand-in for the kit's mouse-look lock: it keeps the stun that it was given.
using UnityEngine;

[System.Serializable]
public class MouseLock : MonoBehaviour
{
	public float stun;

	public virtual void Stun(float amount)
	{
		stun = amount;
	}
}
