/*
 * Each frame, resets Needle and turns it to an angle set by NeedlePropPos, from 40 degrees at 0 to
 * -217 degrees at 1.
 */
using UnityEngine;

public class DialInstrument : JabJect 
{
	public GameObject Needle;
	
	
	public float NeedlePropPos = 0;
	// Update is called once per frame
	protected void Update () 
	{
		Needle.transform.rotation = Quaternion.identity;
		Needle.transform.Rotate(Vector3.forward, JabMath.LinearInterpolate(40, -217, NeedlePropPos));
		
	}
}
