using UnityEngine;

[System.Serializable]
public class CarEngine : MonoBehaviour {
	public static float speed;
	public void Update () {
		// Static, so CarController reads it without a reference to the car.
		speed = rigidbody.velocity.magnitude;
	}
}
