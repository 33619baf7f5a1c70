using UnityEngine;

/// <summary>
/// Base of the game's scripts: a shared event signature and get/set shortcuts over the transform.
/// Declares no Start, Update or OnDestroy, so subclasses declare their own.
/// </summary>
public class JabJect : MonoBehaviour
{
	public delegate void EventOccured(JabJect _Sender, object _Data);

	public Vector3 Position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 LocalPosition
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public Quaternion Rotation
	{
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}

	public Vector3 Forward
	{
		get { return transform.forward; }
		set { transform.forward = value; }
	}

	public Vector3 LocalScale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	// Single axes: each setter writes back the whole vector with one component changed.
	public float PosX
	{
		get { return transform.position.x; }
		set { Vector3 p = transform.position; p.x = value; transform.position = p; }
	}

	public float PosY
	{
		get { return transform.position.y; }
		set { Vector3 p = transform.position; p.y = value; transform.position = p; }
	}

	public float PosZ
	{
		get { return transform.position.z; }
		set { Vector3 p = transform.position; p.z = value; transform.position = p; }
	}

	public float LocalPosX
	{
		get { return transform.localPosition.x; }
		set { Vector3 p = transform.localPosition; p.x = value; transform.localPosition = p; }
	}

	public float LocalPosY
	{
		get { return transform.localPosition.y; }
		set { Vector3 p = transform.localPosition; p.y = value; transform.localPosition = p; }
	}

	public float LocalPosZ
	{
		get { return transform.localPosition.z; }
		set { Vector3 p = transform.localPosition; p.z = value; transform.localPosition = p; }
	}

	public float ScaleX
	{
		get { return transform.localScale.x; }
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}

	public float ScaleY
	{
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}
}
