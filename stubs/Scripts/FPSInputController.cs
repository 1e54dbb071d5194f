// Stand-in for the standard assets' keyboard controller of the editor: only its movement flag, which the host sets.
using UnityEngine;

[System.Serializable]
public class FPSInputController : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isPlayerMoveActive;
}
