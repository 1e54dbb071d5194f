/*
 * Only holds a public integer, SelWeapon; it has no methods.
 */
using UnityEngine;

[System.Serializable]
public class PlayerFire1 : MonoBehaviour
{
	public int SelWeapon;
}
