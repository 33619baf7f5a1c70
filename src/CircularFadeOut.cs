using UnityEngine;

public class CircularFadeOut : JabJect {

	public float RotationPercent = 1f;
	
	// Update is called once per frame
	protected void Update () 
	{
		// RotationPercent 1 gives cutoff 0 and RotationPercent 0 gives cutoff 1.
		renderer.material.SetFloat("_Cutoff", 1- RotationPercent);
	
	}
}
