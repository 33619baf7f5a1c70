/*
 * Tracks a point on the chain of active track pieces held by a RandomPathConnector. It stores the
 * current piece (Path), the spline parameter Alpha in 0..1, the world point, the forward direction
 * and a side point shifted horizontally by SideDistance. FixedUpdate advances it every step by
 * Speed × delta through OffsetByDistance. That method marches the parameter in small increments
 * and adds up chord lengths, stepping to the next or previous piece when the parameter leaves
 * 0..1. SetAlpha jumps straight to a parameter instead. m_lastPos and m_lastAlpha remember where
 * the last march ended, so the next march can continue without a nearest-point search.
 */
using UnityEngine;

public class PathOrbiter : JabJect {


    public RandomPathConnector Connecter;
    public float Speed;
    public ConnectPath Path;
    public float SideDistance;
    public bool LockOrbiterToAlpha;
    /// <summary>
    /// A zero vector counts as "nothing cached" in OffsetByDistance.
    /// </summary>
    private Vector3 m_lastPos = Vector3.zero;
    /// <summary>
    /// Starts at -1 so it differs from the initial Alpha of 0, which forces a nearest-point search
    /// on the first march.
    /// </summary>
    private float m_lastAlpha = -1f;
    public Vector3 PathPosition
    {
        get;
        private set;
    }
    public float Alpha
    {
        get;
        private set;
    }
    public Vector3 SidePathPosition
    {
        get;
        private set;
    }

    public Vector3 PathForward
    {
        get;
        private set;
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // With no piece assigned, takes the first active piece, or null when the connector holds
        // none.
        if (Path == null && Connecter != null)
        {
            Path = Connecter.GetNextPathDetails(null);
        }
        PathForward = Vector3.forward;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawCube(SidePathPosition, Vector3.one);

    }

	public void SetSideDistance(float _Value)
	{
		SideDistance =  _Value;
		// Reuses the right direction from the last move and always offsets to the positive side,
		// unlike the moves, which mirror the offset when going backward.
		SidePathPosition =  Position + NearestRight * SideDistance;
		
	}

    public bool SetAlpha(float _Value)
    {
        // The direction is judged against the old Alpha before wrapping. For example, going from
        // 0.9 to 1.2 counts as forward, then lands on the next piece at 0.2.
        bool _Positive = _Value > Alpha;
        // Each whole unit outside 0..1 moves one piece along the chain. For example, -0.3 becomes
        // 0.7 on the previous piece. A value of exactly 1 stays on the current piece.
        ConnectPath _Path = Path;
        while(_Value < 0)
        {
            _Path = Connecter.PreviousPath(_Path);
            _Value++;
        }
        while(_Value > 1)
        {
            _Path = Connecter.NextPath(_Path);
            _Value--;
        }

        // NextPath and PreviousPath return null at the chain ends; then nothing is updated and
        // false is returned.
        if (_Path == null)
        {
            print("NO PATH HERE :-\\");
            return false;
        }
        else
        {
            Path = _Path;

            Position = Path.Shape.transform.TransformPoint(Path.Shape.InterpCurve3D(0, _Value));
            Alpha = _Value;
            // Forward is a finite difference 0.0001 ahead. At the very end it looks 0.0001 behind
            // instead and negates the result, so it still points along increasing Alpha.
            if(_Value + .0001f <= 1f)
                PathForward = (Path.Shape.transform.TransformPoint(Path.Shape.InterpCurve3D(0, _Value + .0001f)) - Position);
            else
                PathForward = -(Path.Shape.transform.TransformPoint(Path.Shape.InterpCurve3D(0, _Value - .0001f)) - Position);
            PathForward = PathForward.normalized;

            // Forward is flattened before the cross product with up, so the side direction stays
            // horizontal on slopes.
            Vector3 planeForw = PathForward;
            planeForw.y = 0;
            planeForw.Normalize();
            Vector3 planeRight = Vector3.Cross(transform.up, planeForw).normalized;
            NearestRight = planeRight;
            // The side offset is mirrored when moving toward lower Alpha.
            if (_Positive)
                SidePathPosition = Position + planeRight * SideDistance;
            else
                SidePathPosition = Position + planeRight * -SideDistance;
            return true;
        }


    }

    public void OffsetByAlphaGuesstimate(float _Distance)
    {
        if (_Distance == 0)
            return;
        if (Path == null)
            Path = Connecter.GetNextPathDetails(null);

        // Treats Alpha as proportional to length, so the result is approximate where the spline's
        // speed varies. For example, 5 units on a 50-unit piece adds 0.1.
        float _pathLength = Path.Shape.CalcLengthOnce;
        float alphaOffset = _Distance / _pathLength;
        SetAlpha(Alpha + alphaOffset);
    }

    public void OffsetByDistance(float _Dist)
    {
        OffsetByDistance(_Dist, 0.0001f);
    }

    public void OffsetByDistance(float _Dist, float _Accuracy)
    {
        // To small of an accuracy might be really bad. 
        // Makes sure the accuracy is less than the distance we're moving so we have at least one node
        if(_Dist != 0)
            _Accuracy = Mathf.Min(Mathf.Abs(_Dist), _Accuracy);

        if (Path == null)
            Path = Connecter.GetNextPathDetails(null);

        if(LockOrbiterToAlpha)
        {
            print("##################################LOCK ORBITER TO ALPHA IS TRUE, THIS IS NOT NICE!!!! " + name);
        }
        {
            int knot = 0; Vector3 tangent = Vector3.zero;
            float _Distance = _Dist;
            Vector3 _pathStartPosition = m_lastPos;
            float origAlph = m_lastAlpha;
            // A search is needed when there is no cache or when Alpha was changed elsewhere, for
            // example by SetAlpha. The search writes the found parameter into origAlph.
            if (_pathStartPosition == Vector3.zero || m_lastAlpha != Alpha)
                _pathStartPosition = Path.Shape.FindNearestPointWorldCached(Position, 4, ref knot, ref tangent, ref origAlph);
            float valueIncrease = _Accuracy;
            float _alpha = origAlph;
            if (_Distance > 0)
            {
                // Each pass adds one step to the parameter and subtracts the chord to the new
                // point, until the distance is used up, so the result can overshoot by up to one
                // chord. For example, speed 10 with delta 0.02 is 0.2 units; on a 100-unit piece a
                // 0.0005 step is about 0.05 units, so about four passes.
                while (_Distance > 0)
                {
                    _alpha += valueIncrease;
                    // Past the end, the leftover parameter carries onto the next piece. When there
                    // is no next piece, it falls back to the first active piece.
                    if (_alpha > 1f)
                    {
                        Path = Connecter.NextPath(Path);
                        if (Path == null)
                            Path = Connecter.GetPath(0);
                        _alpha -= 1f;
                    }
                    Vector3 nextPos = Path.Shape.transform.TransformPoint(Path.Shape.InterpCurve3D(0, _alpha));
                    _Distance -= (nextPos - _pathStartPosition).magnitude;
                    // Forward ends up as the direction of the last chord walked.
                    PathForward = (nextPos - _pathStartPosition);
                    _pathStartPosition = nextPos;
                }
            }
            else if (_Distance < 0)
            {
                while (_Distance < 0)
                {
                    _alpha -= valueIncrease;
                    if (_alpha < 0)
                    {
                        Path = Connecter.PreviousPath(Path);
                        // At the start of the chain it falls back to the first active piece, as in
                        // the forward case.
                        if (Path == null)
                            Path = Connecter.GetPath(0);
                        _alpha += 1f;
                    }
                    Vector3 nextPos = Path.Shape.transform.TransformPoint(Path.Shape.InterpCurve3D(0, _alpha));
                    _Distance += (nextPos - _pathStartPosition).magnitude;
                    PathForward = -(nextPos - _pathStartPosition);
                    _pathStartPosition = nextPos;
                }
            }
            // Caching the exact end point lets the next step resume without searching, as long as
            // nothing else changes Alpha.
            m_lastPos = _pathStartPosition;
            m_lastAlpha = _alpha;
            origAlph = _alpha;
            PathForward = PathForward.normalized;
            if (origAlph > 1 || origAlph < 0)
                print("EH THIS SHOULD NOT HAPPEN OMG!!! " + origAlph);
            Alpha = origAlph;
			if (Path != null)
            {
				Position =  m_lastPos;

				Vector3 planeForw =  PathForward;
				planeForw.y = 0;
				planeForw.Normalize();
				Vector3 planeRight =  Vector3.Cross(transform.up, planeForw).normalized;
				NearestRight =  planeRight;
				// A zero-length move counts as forward for the side offset.
				if (_Dist >= 0f)
					SidePathPosition =  Position + planeRight * SideDistance;
				else
					SidePathPosition =  Position + planeRight * -SideDistance;
            }
            else
                print("THIS ALSO SHOULD NOT HAPPEN WTF IS WRONG WITH EVERYTHING!?");
        }
    }

    public void FixedUpdate()
    {
        // Speed is per second. The 0.0005 step trades precision against the number of march
        // passes.
        OffsetByDistance((Speed * JabSingleton<JabTime>.Instance.FixedGameDeltaTime), .0005f);
    }

    /// <summary>
    /// The horizontal right direction from the last move or SetAlpha, also used by SetSideDistance.
    /// </summary>
    public Vector3 NearestRight
    {
        get;
        private set;
    }


}
