/*
 * Sets the CarAn clip's playback speed from Speeds every frame; Speeds defaults to 0.5.
 */
using UnityEngine;

[System.Serializable]
public class CarAnFast : MonoBehaviour {
	
	//default 0.5
	
	public float Speeds;
	public CarAnFast()
	{
		//default 0.5
		Speeds = 0.5f;
	}
	
	public void Start () {
	
	}
	
	public void Update () {
		animation["CarAn"].speed = Speeds;
	
		
	}
}
