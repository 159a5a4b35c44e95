/*
 * Sets the shared StartCanGo2 flag false when the scene starts, then a coroutine sets it true
 * after StartDelay seconds (3 by default).
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GameStart : MonoBehaviour {
	public float StartDelay;
	public static bool StartCanGo2;
	public GameStart()
	{
		StartDelay = 3f;
	}
	
	public void Start () {
		StartCanGo2 = false;
		StartCoroutine(StartSignal());
	}
	
	public IEnumerator StartSignal () {
		yield return new WaitForSeconds(StartDelay);
		StartCanGo2 = true;
	}
}
