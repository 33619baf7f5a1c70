/*
 * Gives each decoration a random spin about its up axis when it starts.
 */
using UnityEngine;

public class GroundDeco : JabJect {

	protected void Start ()
	{
		transform.Rotate(transform.up * JabMath.RandomFloatInRange(0f, 360f));
	}
}
