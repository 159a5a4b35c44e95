using UnityEngine;

[System.Serializable]
public class GameButton : MonoBehaviour {
	public GUITexture PauseButton;
	public static bool PauseOk;
	public void Start () {
		PauseOk = false;
	}
	public void Update () {
		int count = Input.touchCount;
		for (int i = 0; i < count; i++)
		{
			Touch t = Input.GetTouch(i);
			// A touch that ends on the button toggles the pause.
			if(t.phase == TouchPhase.Ended && PauseButton.HitTest(t.position))
				PauseOk = !PauseOk;
		}
	}
}
