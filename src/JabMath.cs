using UnityEngine;

/// <summary>
/// Interpolation, stepping and random helpers. Every "move towards" returns its target exactly once
/// it gets there, because callers compare with ==. The per-second rates use JabTime.MenuDeltaTime,
/// which keeps running while the game is paused; the DeltaTime/TimeDelta forms take the caller's step.
/// </summary>
public static class JabMath
{
	public static float LinearInterpolate(float _From, float _To, float _Prop)
	{
		return _From + (_To - _From) * _Prop;
	}

	public static Vector3 LinearInterpolate(Vector3 _From, Vector3 _To, float _Prop)
	{
		return _From + (_To - _From) * _Prop;
	}

	/// <summary>
	/// Moves _From the fraction _Prop (clamped to 0..1) of the way to _To.
	/// </summary>
	public static Vector3 LinearInterpolateTo(Vector3 _From, Vector3 _To, float _Prop)
	{
		return LinearInterpolate(_From, _To, Mathf.Clamp01(_Prop));
	}

	/// <summary>
	/// Constant speed: _Rate units per second over this frame.
	/// </summary>
	public static float LinearMoveTowards(float _Current, float _Target, float _Rate)
	{
		return LinearMoveTowardsDeltaTime(_Current, _Target, _Rate * JabTime.MenuDeltaTime);
	}

	public static Vector3 LinearMoveTowards(Vector3 _Current, Vector3 _Target, float _Rate)
	{
		return LinearMoveTowardsDeltaTime(_Current, _Target, _Rate * JabTime.MenuDeltaTime);
	}

	/// <summary>
	/// Constant speed: at most _Step units this call.
	/// </summary>
	public static float LinearMoveTowardsDeltaTime(float _Current, float _Target, float _Step)
	{
		float diff = _Target - _Current;
		if (Mathf.Abs(diff) <= _Step)
		{
			return _Target;
		}
		return _Current + Mathf.Sign(diff) * _Step;
	}

	public static Vector3 LinearMoveTowardsDeltaTime(Vector3 _Current, Vector3 _Target, float _Step)
	{
		Vector3 diff = _Target - _Current;
		float dist = diff.magnitude;
		if (dist <= _Step || dist == 0.0f)
		{
			return _Target;
		}
		return _Current + diff * (_Step / dist);
	}

	/// <summary>
	/// Eased: covers the fraction _Rate per second of the remaining distance, and snaps onto the
	/// target within _Epsilon.
	/// </summary>
	public static float MoveTowards(float _Current, float _Target, float _Rate, float _Epsilon)
	{
		return MoveTowardsTimeDelta(_Current, _Target, _Rate * JabTime.MenuDeltaTime, _Epsilon);
	}

	/// <summary>
	/// Eased: covers the fraction _Step (clamped to 0..1) of the remaining distance, and snaps onto
	/// the target within _Epsilon, or when the step no longer changes the value.
	/// </summary>
	public static float MoveTowardsTimeDelta(float _Current, float _Target, float _Step, float _Epsilon)
	{
		float prop = Mathf.Clamp01(_Step);
		float next = _Current + (_Target - _Current) * prop;
		if (prop >= 1.0f || Mathf.Abs(_Target - next) <= _Epsilon || (prop > 0.0f && next == _Current))
		{
			return _Target;
		}
		return next;
	}

	/// <summary>
	/// Eased like MoveTowards, but aimed twice _Epsilon past the target, so it arrives with speed
	/// instead of creeping in; the step that comes within _Epsilon of the target, or crosses it,
	/// ends exactly on it.
	/// </summary>
	public static float MoveTowardsOvershoot(float _Current, float _Target, float _Rate, float _Epsilon)
	{
		float diff = _Target - _Current;
		float next = _Current + (diff + Mathf.Sign(diff) * _Epsilon * 2.0f) * Mathf.Clamp01(_Rate * JabTime.MenuDeltaTime);
		if (Mathf.Abs(_Target - next) <= _Epsilon || Mathf.Sign(_Target - next) != Mathf.Sign(diff))
		{
			return _Target;
		}
		return next;
	}

	/// <summary>
	/// Bounds may come in either order.
	/// </summary>
	public static float RandomFloatInRange(float _A, float _B)
	{
		return Random.Range(Mathf.Min(_A, _B), Mathf.Max(_A, _B));
	}

	/// <summary>
	/// _Min inclusive, _Max exclusive, so (0, array.Length) gives a valid index.
	/// </summary>
	public static int RandomIntInRange(int _Min, int _Max)
	{
		return Random.Range(_Min, _Max);
	}

	/// <summary>
	/// Each component drawn separately from the range.
	/// </summary>
	public static Vector3 RandomVectorInRange(float _Min, float _Max)
	{
		return new Vector3(RandomFloatInRange(_Min, _Max), RandomFloatInRange(_Min, _Max), RandomFloatInRange(_Min, _Max));
	}

	public static float RoundToNearest(float _Value, float _Step)
	{
		return Mathf.Round(_Value / _Step) * _Step;
	}
}
