/*
 * Watches every touch for a hit on the stop button and publishes the result through two static
 * flags that other scripts read each frame.
 */
using UnityEngine;

[System.Serializable]
public class Brake : MonoBehaviour {
	public GUITexture StopButton;
	public static int brakeOk;
	public static bool BOk;
	public void Start () {
		brakeOk = 0;
		BOk = false;
	}
	public void Update () {
		int count = Input.touchCount;
    	if ( count > 0 )
   		{
			for (int i = 0; i < count; i++)
			{
				Touch t = Input.GetTouch(i);
				if(StopButton.HitTest(t.position))
				{
					brakeOk = 1;
					BOk = true;
				}
				
				// A touch lifted over the button clears the flags that the check above set for it.
				if(Input.GetTouch(i).phase == TouchPhase.Ended && StopButton.HitTest(t.position))
				{
					brakeOk = 0;
					BOk = false;
				}
			}
		}
	}
}
