using UnityEngine;

[System.Serializable]
public class Hbar : MonoBehaviour {
	public float TimeLimit;
	public static bool TimeOver;
	private float timeLeft;
	public Hbar()
	{
		TimeLimit = 60f;
	}
	
	public void Start () {
		TimeOver = false;
		timeLeft = TimeLimit;
	}
	
	public void Update () {
		// The bar runs down only while the run goes: started, and neither paused, won nor crashed.
		if(GameStart.StartCanGo2 && !GameButton.PauseOk && !Man.Win && !Crack.CrackOver)
			timeLeft -= Time.deltaTime;
		if(timeLeft <= 0)
			TimeOver = true;
	}
}
