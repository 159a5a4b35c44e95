using UnityEngine;

[System.Serializable]
public class CarCamera : MonoBehaviour {
	public Transform target;
	private Vector3 offset;
	public void Start () {
		offset = transform.position - target.position;
	}
	
	public void LateUpdate () {
		// Follows the target after it has moved this frame, keeping the offset from Start.
		transform.position = target.position + offset;
	}
}
