using UnityEngine;

/// <summary>
/// Drops objects onto the road: casts straight down from the object onto the "RunningFloor" layer.
/// Callers lift an object first when it may sit below the floor.
/// </summary>
public class PushToFloor : JabSingleton<PushToFloor>
{
	/// <summary>
	/// Sets _Obj _Offset above the floor found below it; false, and _Obj untouched, with no floor.
	/// </summary>
	public bool SetToFloor(GameObject _Obj, float _Offset)
	{
		RaycastHit hit;
		Vector3 pos = _Obj.transform.position;
		if (!Physics.Raycast(pos, Vector3.down, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("RunningFloor")))
		{
			return false;
		}
		pos.y = hit.point.y + _Offset;
		_Obj.transform.position = pos;
		return true;
	}
}
