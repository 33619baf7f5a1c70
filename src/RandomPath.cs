/*
 * Builds a MegaFiers arc spline procedurally. A temporary transform walks forward KnotDistance per
 * knot and turns by random yaw, pitch and roll drawn from DirectionRange plus DirectionBias. When
 * PreviousPath is set, the first knot copies that piece's last knot, handles and heading so the
 * pieces join. Randomize then recurses into NextPath, so a whole chain regenerates from this piece
 * onward. Each DeformTargets object is bound to the spline through a MegaWorldPathDeform,
 * stretched to the spline length, and its modifier is switched on. Update switches the modifiers
 * off again two frames later. Awake runs SetTargets, which creates missing components and does the
 * first Randomize.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class RandomPath : JabJect {
    public MegaAxis StretchAxis;
    public RandomPath PreviousPath;
    public RandomPath NextPath;
    public GameObject[] DeformTargets;
    public Vector3 GizmoScale = Vector3.one;
    public Vector3 ForwardDirection = new Vector3(0, 0, 1);
    public Vector3 DirectionBias = new Vector3(0, 0, 0);
    public Vector3 DirectionRange = new Vector3(0, 0, 0);
    public float HandleRange = 1.0f; // Normalized range for both in and out vectors
    public int NumberOfKnots = 4;
    public float KnotDistance = 10.0f;
    protected List<MegaWorldPathDeform> m_ToDeform = new List<MegaWorldPathDeform>();
    public float SplineRotation;
    /// <summary>
    /// Randomize sets this to 1 and each Update takes 0.5, so the modifiers run for two frames.
    /// LoadingTimer reads 0, then 0.5, then 1.
    /// </summary>
    protected float m_Timer = 0;
    protected MegaShapeArc m_Arc;
    private bool m_TargetsSet = false;
    public MegaShape Shape
    {
        get { return m_Arc; }
    }

    public float PathDistance
    {
        get ;
        private set;
    }

    public virtual void Randomize()
    {
        if (!m_TargetsSet)
            SetTargets();

        // Force the mesh to refresh correctly
        for (int i = 0; i < m_ToDeform.Count; i++)
        {
            m_ToDeform[i].GetComponent<MegaModifyObject>().enabled = true;
            m_ToDeform[i].GetComponent<MegaModifyObject>().enabled = true;
            m_ToDeform[i].GetComponent<MegaModifyObject>().recalcbounds = true;
            m_ToDeform[i].GetComponent<MegaModifyObject>().recalcnorms = true;
            m_ToDeform[i].GetComponent<MegaModifyObject>().recalcCollider = true;
        }
        m_Arc.enabled = true;

        List<MegaKnot> Knots = m_Arc.splines[0].knots;

        // Add or remove knots
        if (Knots.Count > NumberOfKnots)
            Knots.RemoveRange(NumberOfKnots, m_Arc.splines[0].knots.Count - NumberOfKnots);
        else
        {
            while (Knots.Count < NumberOfKnots)
                Knots.Add(new MegaKnot());
        }

        Vector3 _currPoint = Position;
        Vector3 dir = ForwardDirection.normalized;
        // A throwaway transform is used as a turtle, starting at the origin and facing
        // ForwardDirection. It is destroyed at once at the last knot, as edit mode needs.
        Transform _tempTrans = new GameObject().transform;
        _tempTrans.position = Vector3.zero;
        _tempTrans.forward = dir;
        // Holds the starting heading. It changes only when a previous piece supplies one.
        Vector3 _startForward = dir;
		for (int i = 0; i < Knots.Count; i++)
		{
            _currPoint = _tempTrans.position;
			MegaKnot _curr = Knots[i];
			// Moves this piece onto the previous piece's position and copies its last knot. With
			// matching rotation, the two splines then meet at the same point with the same
			// handles.
			if(i == 0 && PreviousPath != null)
            {
				Position = PreviousPath.Position;
				_curr.p = PreviousPath.LastKnotPos;
				_curr.invec = PreviousPath.LastInVecPos;
				_curr.outvec = PreviousPath.LastOutVecPos;
				_currPoint = _curr.p;
                _tempTrans.position = _currPoint;
                _tempTrans.forward = PreviousPath.LastPathForward;
                _startForward = _tempTrans.forward; 
            }
            else
            {
                _curr.p = _currPoint;
                // When the heading differs from the start heading, handles sit 5 × HandleRange on
                // either side of the knot along the reflected start heading. When it matches, both
                // handles sit on the knot.
                if (_startForward != _tempTrans.forward)
                {
                    Vector3 _handleDir = Vector3.Reflect(_startForward, _tempTrans.forward) * HandleRange;
                    _curr.invec = _curr.p + _handleDir * 5f;
                    _curr.outvec = _curr.p + _handleDir * -5f;
                    
                }
                else
                {
                    _curr.outvec = _curr.p;
                    _curr.invec = _curr.p;
                }
            }
			// The last knot's point, handles and heading are stored for the next piece to copy
			// when it regenerates.
			if (i == Knots.Count - 1)
			{
				LastInVecPos = _curr.invec;
				LastOutVecPos = _curr.outvec;
				LastKnotPos = _curr.p;
				LastPathForward = _tempTrans.forward;
                DestroyImmediate(_tempTrans.gameObject);
                
			}
			else
            {
				// Angles are in degrees, converted because RotateAroundLocal takes radians. For
				// example, range 20 with bias 5 gives a yaw between -15 and 25 degrees. The pitch
				// is negated so a positive y raises the heading.
				_tempTrans.RotateAroundLocal(_tempTrans.up, (JabMath.RandomFloatInRange(-DirectionRange.x, DirectionRange.x) + DirectionBias.x) * Mathf.Deg2Rad);
				_tempTrans.RotateAroundLocal(_tempTrans.right, -(JabMath.RandomFloatInRange(-DirectionRange.y, DirectionRange.y) + DirectionBias.y) * Mathf.Deg2Rad);
				_tempTrans.RotateAroundLocal(_tempTrans.forward, (JabMath.RandomFloatInRange(-DirectionRange.z, DirectionRange.z) + DirectionBias.z) * Mathf.Deg2Rad);
				_tempTrans.Translate((new Vector3(0, 0, 1) * KnotDistance));
				
			}
		}
        
        // The second assignment is the value that PathDistance keeps.
        PathDistance = m_Arc.CalcLength(0, 1000);
        PathDistance = m_Arc.GetCurveLength(0);
        // Set up target deforms
        foreach (MegaWorldPathDeform _WorldPath in m_ToDeform)
        {
			_WorldPath.path = m_Arc;
			float stretch = 0;
            // Without normalized interpolation the stretch is just the path length. Otherwise it
            // is the path length divided by the mesh's size along StretchAxis. For example, a
            // 10-unit mesh on a 50-unit spline gets a stretch of 5.
            if (!GetComponent<MegaShape>().normalizedInterp)
                stretch = 1;
            else
            {
			    switch(StretchAxis)
			    {
                    case (MegaAxis.X):
						stretch = 1.0f / _WorldPath.GetComponent<MeshRenderer>().bounds.size.x;
                        break;
                    case (MegaAxis.Y):
						stretch = 1.0f / _WorldPath.GetComponent<MeshRenderer>().bounds.size.y;
                        break;
                    case (MegaAxis.Z):
						stretch = 1.0f / _WorldPath.GetComponent<MeshRenderer>().bounds.size.z;
                        break;
			    }
                    

                
            }
            _WorldPath.GetComponent<MegaWorldPathDeform>().gizmoScale = GizmoScale;
            _WorldPath.GetComponent<MegaWorldPathDeform>().stretch = stretch * PathDistance;
            _WorldPath.rotate = SplineRotation;


        }
        m_Timer = 1.0f;

        m_Arc.Rotate = SplineRotation;

        // The next piece regenerates after this one so it reads fresh Last* values.
        if (NextPath != null)
			NextPath.Randomize();
    }




    public Vector3 LastPathForward
    {
        get;
        private set;
    }
	public Vector3 LastKnotPos
	{
		get;
		private set;
	}
	public Vector3 LastInVecPos
	{
		get;
		private set;
	}
	public Vector3 LastOutVecPos
	{
		get;
		private set;
	}

    protected void Awake()
	{
		SetTargets();
	}

	protected void Update()
	{
        if(m_Timer > 0)
        {
            // Counts frames, not time.
            m_Timer -= .5f;
            if(m_Timer <= 0)
            {
                // Disable mesh updating on each of the modiify objects baseed on the shape (stop dooing the calculations)
                for (int i = 0; i < m_ToDeform.Count; i++)
                {
                    m_ToDeform[i].GetComponent<MegaModifyObject>().enabled = false;
                    m_ToDeform[i].GetComponent<MegaModifyObject>().enabled = false;
                    m_ToDeform[i].GetComponent<MegaModifyObject>().recalcbounds = false;
                    m_ToDeform[i].GetComponent<MegaModifyObject>().recalcnorms = false;
                    m_ToDeform[i].GetComponent<MegaModifyObject>().recalcCollider = false;
                }
                m_Arc.enabled = false;
            }
        }


    }

    /// <summary>
    /// Creates the arc with normalized interpolation when it is missing, and adds a deformer to
    /// every target that lacks one.
    /// </summary>
    private void SetTargets()
    {
        if (m_TargetsSet)
            return;

        
        m_Arc = GetComponent<MegaShapeArc>();
        if (m_Arc == null)
        {
            gameObject.AddComponent<MegaShapeArc>();
            m_Arc = GetComponent<MegaShapeArc>();
            m_Arc.normalizedInterp = true;
        }

		foreach (GameObject deformTarget in DeformTargets) 
        {            
                if (deformTarget.GetComponent<MegaWorldPathDeform>() == null)
                    deformTarget.AddComponent<MegaWorldPathDeform>();
				m_ToDeform.Add(deformTarget.GetComponent<MegaWorldPathDeform>());
		}
        // The flag is set before Randomize so the SetTargets check inside it does not run again.
        m_TargetsSet = true;
        Randomize();
    }

    public float LoadingTimer
    {
        get { return 1 - m_Timer; }
    }

    /// <summary>
    /// The index follows the order of DeformTargets.
    /// </summary>
    public MegaWorldPathDeform GetDeformTarget(int idx)
    {
        return m_ToDeform[idx].GetComponent<MegaWorldPathDeform>();
    }
}
