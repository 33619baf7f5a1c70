using UnityEngine;

/// <summary>
/// A loose segment of a breakable road part; the bike knocks it off when it rides through.
/// </summary>
public class DestroyablePartSegment : JabJect
{
	/// <summary>
	/// Frees the segment as a physics body (once) and throws it away from _WorldPoint, as fast as it
	/// is far from it; the caller adds its own kick to rigidbody.velocity afterwards.
	/// </summary>
	public void Rigidize(Vector3 _WorldPoint)
	{
		if (rigidbody == null)
		{
			gameObject.AddComponent<Rigidbody>();
		}
		else if (!rigidbody.isKinematic)
		{
			return;
		}
		rigidbody.isKinematic = false;
		transform.parent = null;
		rigidbody.velocity = Position - _WorldPoint;
	}
}
