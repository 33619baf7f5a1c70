/*
 * A JabJect component whose FixedUpdate does nothing.
 */
using UnityEngine;

public class TrackVisibility : JabJect {

	void FixedUpdate () {
	}
}
