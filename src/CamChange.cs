/*
 * Steps through four cameras, enabling exactly one, each time a touch lands on the button. Once
 * Man.Win is set, it switches to a fifth camera. ChangeCam holds the current step, and camc keeps
 * a held touch from advancing more than once.
 */
using UnityEngine;

[System.Serializable]
public class CamChange : MonoBehaviour {
	public GUITexture StopButton;
	public bool camc;
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	public Camera camera5;
	public int ChangeCam;
	
	public void Start () {
	}
	
	public void Awake () {
	
	}
	
	
	public void Update () {
	
		
	

	{
	// Win pins the count to 5 before touches are read, every frame.
	if(Man.Win)
	ChangeCam = 5;
	int count = Input.touchCount;
    if ( count > 0 )
   	{
		for (int i = 0; i < count; i++)
		{
			Touch t = Input.GetTouch(i);
			// The latch lets one press advance the count only once, not on every frame it is held.
			if(StopButton.HitTest(t.position) && camc == false)
				{
					camc = true;
					ChangeCam++;
				}
			// Any touch ending, on the button or not, reopens the latch.
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
				camc = false;
		}
	}
	
	}
		


		if ( ChangeCam == 0)
		{
		camera1.enabled = true;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		
		}
		
		
		if ( ChangeCam == 1)
		{
		camera1.enabled = false;
		camera2.enabled = true;
		camera3.enabled = false;
		camera4.enabled = false;
		
		}
		
		if ( ChangeCam == 2)
		{
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = true;
		camera4.enabled = false;
		
		}
		
		
		if ( ChangeCam == 3)
		{
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = true;
		}
		
		// Count 4 wraps to 0 here. The camera change appears on the next frame, when the 0 branch
		// runs.
		if ( ChangeCam == 4)
		ChangeCam = 0;
		
		
		// Only this branch touches camera5. The other branches leave it as it was.
		if ( ChangeCam == 5)
		{
		camera1.enabled = false;
		camera2.enabled = false;
		camera3.enabled = false;
		camera4.enabled = false;
		camera5.enabled = true;
		}
		
	}
}
