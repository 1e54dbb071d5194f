// Stand-in for the standard assets' touch joystick: only its movement flag, which the host sets.
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isPlayerMoveActive;
}
