using UnityEngine;

[System.Serializable]
public class Man : MonoBehaviour {
	public static bool Win;
	public void Start () {
		Win = false;
	}
	
	public void OnTriggerEnter (Collider other) {
		// Only objects tagged "finish" win the run.
		if(other.gameObject.tag == "finish")
			Win = true;
	}
}
