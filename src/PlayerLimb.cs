using UnityEngine;

/// <summary>
/// A bone of a rider's ragdoll: besides the trigger events it passes on its collisions.
/// </summary>
public class PlayerLimb : JabParentCollisionInform
{
	public CollisionEnterCallBack CollisionEntered;

	/// <summary>
	/// The object that owns the limb, looked up when asked: the nearest ancestor that moves a rider
	/// (one with a CharacterController, i.e. the Player or a RivalBike), else the hierarchy's top.
	/// </summary>
	public GameObject Root
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				if (t.GetComponent<CharacterController>() != null)
				{
					return t.gameObject;
				}
			}
			return transform.root.gameObject;
		}
	}

	void OnCollisionEnter(Collision _Collision)
	{
		if (CollisionEntered != null)
		{
			CollisionEntered(_Collision, this);
		}
	}
}
