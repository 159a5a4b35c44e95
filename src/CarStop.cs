/*
 * Detaches Walks from its parent once a crack, win or time-over flag is set.
 */
using UnityEngine;

[System.Serializable]
public class CarStop : MonoBehaviour {
	public GameObject Walks;
	public void Start () {
	
	}
	
	public void Update () {
		
		if(Crack.CrackOver || Man.Win || Hbar.TimeOver)
		Walks.transform.parent = null;
		
	}
}
