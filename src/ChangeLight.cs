/*
 * Flickers this renderer through the materials array, changing material every changeInterval
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class ChangeLight : MonoBehaviour {
public Material[] materials;
public float changeInterval;

public ChangeLight()
{
	changeInterval = 0.33f;
}

public void Update () {
   if (materials.Length == 0)
    return;

	// Calculate index
	int index = (int)(Time.time / changeInterval);
	// Example: with 0.33 and three materials, time 1.0 gives 3, which wraps to index 0.
	index = index % materials.Length;

   renderer.sharedMaterial = materials[index];
}
}
