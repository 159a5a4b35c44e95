/*
 * Keeps the boat kinematic until GameStart.StartCanGo2 is set. After that, it is kinematic
 * whenever time runs out, the game is paused, the player wins or a crack occurs. On touching a
 * wall-tagged trigger, it sets the static crack flags and plays the crash sound, vibration and
 * particles.
 */
using UnityEngine;

[System.Serializable]
public class Crack : MonoBehaviour {
	
	public ParticleSystem myParticles;
	public GameObject Boat;
	public GameObject BrokenEffect;
	public GameObject StoneFirst;
	public GameObject StoneSecond;
	public static bool CrackOver;
	public static bool CrackAnn;
	public static bool FailGui;
	public AudioClip CrackSound;
	public AudioClip NoSound;
	public void Start () {
		// Static flags outlive the object, so they are cleared here for each new run.
		CrackAnn = false;
		FailGui = false;
		CrackOver = false;
	}
	
	public void Update () {
		
		
		if(GameStart.StartCanGo2 == false)
			this.Boat.rigidbody.isKinematic = true;
			
		
		if(GameStart.StartCanGo2)
			this.Boat.rigidbody.isKinematic = false;
			
		// Hides both stones once the round has ended for any reason.
		if(Hbar.TimeOver || Man.Win || CrackOver)
		{
			StoneFirst.active = false;
			StoneSecond.active = false;
		}
		
		if(GameStart.StartCanGo2)
	{	
		// These two checks cover opposite cases, so during play the boat is kinematic exactly
		// while any stop flag is set.
		if(Hbar.TimeOver || GameButton.PauseOk || Man.Win || CrackOver)
		this.Boat.rigidbody.isKinematic = true;
		
	if(Hbar.TimeOver == false && GameButton.PauseOk == false && Man.Win == false && CrackOver == false)
		this.Boat.rigidbody.isKinematic = false;

	}
	
	}

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "wall")
		{
			audio.PlayOneShot(CrackSound);
			CrackOver = true;
			FailGui = true;
			this.Boat.rigidbody.isKinematic = true;
			BrokenEffect.active = false;
			// CrackAn reads this flag and clears it after playing its animation.
			CrackAnn = true;
			iPhoneUtils.Vibrate();
			myParticles.Play();
			DeadCam.ShotShock = true;
			audio.PlayOneShot(NoSound);
		}
	}
}
