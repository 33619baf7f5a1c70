using UnityEngine;

/// <summary>
/// Passes the trigger events of its own collider on to whoever listens (usually a script on a
/// parent), with itself as the second argument so one handler can serve several areas.
/// </summary>
public class JabParentCollisionInform : JabJect
{
	public delegate void TriggerEnterCallback(Collider _Other, JabParentCollisionInform _Me);
	public delegate void CollisionEnterCallBack(Collision _Collision, JabParentCollisionInform _Me);

	public TriggerEnterCallback TriggerEntered;
	public TriggerEnterCallback TriggerStay;
	public TriggerEnterCallback TriggerLeft;

	void OnTriggerEnter(Collider _Other)
	{
		if (TriggerEntered != null)
		{
			TriggerEntered(_Other, this);
		}
	}

	void OnTriggerStay(Collider _Other)
	{
		if (TriggerStay != null)
		{
			TriggerStay(_Other, this);
		}
	}

	void OnTriggerExit(Collider _Other)
	{
		if (TriggerLeft != null)
		{
			TriggerLeft(_Other, this);
		}
	}
}
