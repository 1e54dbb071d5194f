using UnityEngine;

[System.Serializable]
public class RadarScript : MonoBehaviour
{
	// GameController hides the radar while its menus are up and shows it again after.
	[System.NonSerialized]
	public static bool check;
}
