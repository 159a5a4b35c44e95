using UnityEngine;

[System.Serializable]
public class CarStop : MonoBehaviour {
	public GameObject Walks;
	public void Start () {
	
	}
	
	public void Update () {
		bool i = true;
		
		// Detaching Walks on crash, win or timeout leaves it in place while its parent keeps
		// moving.
		if(Crack.CrackOver == i || Man.Win == i || Hbar.TimeOver == i)
		Walks.transform.parent = null;
		
	}
}
