/*
 * Swaps this GUI texture between the pressed and released images each frame to match Brake.BOk.
 */
using UnityEngine;

[System.Serializable]
public class BrakeChange : MonoBehaviour {
	public Texture2D ReleasedTexture;
	public Texture2D PressedTexture;
	public void Start () {
	
	}
	
	public void Update () {
	
		if(Brake.BOk == false)
		guiTexture.texture = ReleasedTexture;
	
		if(Brake.BOk)
		guiTexture.texture = PressedTexture;
	
		
	}
}
