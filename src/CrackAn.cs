/*
 * Plays the CarAn animation and a sound once each time Crack raises CrackAnn, then clears the
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class CrackAn : MonoBehaviour {
	public AudioClip CollectSound;
	public void Start () {
	
	}
	
	public void Update () {
		
		if(Crack.CrackAnn)
		{
		animation.Play("CarAn");
		audio.PlayOneShot(CollectSound);
		Crack.CrackAnn = false;
		}
		
	}
}
