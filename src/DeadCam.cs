using UnityEngine;

[System.Serializable]
public class DeadCam : MonoBehaviour {
	public static bool ShotShock;
	public void Start () {
		ShotShock = false;
	}
	
	public void Update () {
		// Crack sets ShotShock on a crash; the dead camera then stays on.
		if(ShotShock)
			camera.enabled = true;
	}
}
