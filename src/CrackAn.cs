using UnityEngine;

[System.Serializable]
public class CrackAn : MonoBehaviour {
	public AudioClip CollectSound;
	public void Start () {
	
	}
	
	public void Update () {
		bool i = true;
		
		// Crack.CrackAnn works as a one-shot signal: it is cleared after the animation and sound
		// play once.
		if(Crack.CrackAnn == i)
		{
		animation.Play("CarAn");
		audio.PlayOneShot(CollectSound);
		Crack.CrackAnn = false;
		}
		
	}
}
