/*
 * Singleton registry of navigation blocks. Each block is a spot on a connectable path, given by
 * path, alpha along it and an integer side step. AddBlock rounds alpha to hundredths, rolls
 * overflow past 1 into following paths and clamps the side to ±10. It then uses its own
 * PathOrbiter to find the world position and returns null for duplicates. Queries cover a forward
 * alpha window and continue onto the next path when the window passes 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathIterativeBlocks : JabSingleton<PathIterativeBlocks> {
    /// <summary>
    /// Read-only after construction. Equality compares path, alpha and side but not position, and
    /// AddBlock's duplicate test relies on it.
    /// </summary>
    public class NavBlock {
        public NavBlock( ConnectPath _Shape, float _Alpha, float _SideDistance, Vector3 _Position ) {
            Position = _Position;
            Path = _Shape;
            Alpha = _Alpha;
            SideDistance = _SideDistance;
        }

        public Vector3 Position { get; private set; }
        public ConnectPath Path { get; private set; }
        public float Alpha { get; private set; }
        public float SideDistance { get; private set; }

        public override bool Equals ( object obj ) {
            if( obj is NavBlock ) {
                NavBlock n = obj as NavBlock;
                return n.Path == Path && n.Alpha == Alpha && n.SideDistance == SideDistance;
            }
            return false;
        }

        public override int GetHashCode () {
            return base.GetHashCode ();
        }
    }
    
    private PathOrbiter m_orbit;
    
    List<NavBlock> m_blocks = new List<NavBlock>();
    
	// Use this for initialization
	protected void Start () {
        // m_orbit must be set here before AddBlock or the gizmo drawing use it.
        m_orbit = GetComponent<PathOrbiter>();
	}
	
    // Left is positive and _Alpha is rounded to hundredth
    public NavBlock AddBlock ( ConnectPath _Path, float _Alpha, int _SideStep ) {
        Vector3 p;
        return AddBlock( _Path, _Alpha, _SideStep, out p );
    }

    public bool IsBlocking ( float _Alpha, float _Distance, float _SideDistance, ConnectPath _Path, NavBlock _Block ) {
        if( _Block.Path == _Path ) {
            // Matches a block strictly inside the alpha window and within 0.5 of the side. For
            // example, alpha 0.2 with distance 0.3 matches a block at alpha 0.3 and side 1.2 when
            // asked for side 1.
            return _Block.Alpha > _Alpha && _Block.Alpha < _Alpha + _Distance && _Block.SideDistance - 0.5f < _SideDistance && _Block.SideDistance + 0.5f > _SideDistance;
        }
        else if( _Alpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _Alpha;
            _Distance -= deltaAlpha;
            _Alpha = 0;
            return IsBlocking( _Alpha, _Distance, _SideDistance, JabSingleton<GameManager>.Instance.Connecter.NextPath( _Path ), _Block );
        }
        return false;
    }
    
    public bool IsBlocked ( float _Alpha, float _Distance, float _SideDistance, ConnectPath _Path ) {
        Vector3 p;
        return IsBlocked( _Alpha, _Distance, _SideDistance, _Path, out p );
    }
    
    public bool IsBlocked ( float _Alpha, float _Distance, float _SideDistance, ConnectPath _Path, out Vector3 _Pos ) {
        foreach ( NavBlock n in m_blocks ) {
            // Wider than IsBlocking: any block within 4 side units counts, and the first match in
            // list order reports its position.
            if ( n.Path == _Path && n.Alpha > _Alpha && n.Alpha < _Alpha + _Distance && n.SideDistance - 4 < _SideDistance && n.SideDistance + 4 > _SideDistance ) {
                _Pos = n.Position;
                return true;
            }
        }
        if( _Alpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _Alpha;
            _Distance -= deltaAlpha;
            _Alpha = 0;
            return IsBlocked( _Alpha, _Distance, _SideDistance, JabSingleton<GameManager>.Instance.Connecter.NextPath( _Path ), out _Pos );
        }
        _Pos = Vector3.zero;
        return false;
    }

	// Left is positive
	public float GetSideDistance ( int _Side ) {
        // Side steps map one-to-one to side distances.
        return _Side;
	}

	public void RemoveBlock ( NavBlock _Block ) {
        m_blocks.Remove( _Block );
	}

    public NavBlock AddBlock ( ConnectPath _Path, float _Alpha, int _SideStep, out Vector3 _PathForward ) {
        _PathForward = Vector3.zero;
		// Rounds half to even at two decimals, so 0.125 becomes 0.12. The loop then wraps values
		// over 1, so 1.3 leaves roughly 0.3 on the next path.
		_Alpha = (float)System.Math.Round( _Alpha, 2, System.MidpointRounding.ToEven);
        while( _Alpha > 1.0f ) {
            _Alpha -= 1.0f;
            _Path = JabSingleton<GameManager>.Instance.Connecter.NextPath( _Path );
        }
        _SideStep = Mathf.Clamp( _SideStep, -10, 10 );
        
        float sideDist = _SideStep;
        // The shared orbiter is moved to the block to read its side position and forward, and it
        // keeps this placement afterwards.
        m_orbit.Path = _Path;
        m_orbit.SideDistance = sideDist;
        m_orbit.SetAlpha( _Alpha );
        
        NavBlock block = new NavBlock( _Path, _Alpha, sideDist, m_orbit.SidePathPosition );
        // IndexOf uses NavBlock.Equals, so a second block at the same path, rounded alpha and side
        // is refused with null and a zero forward.
        if ( m_blocks.IndexOf( block ) < 0 ) {
            m_blocks.Add ( block );
            _PathForward = m_orbit.PathForward;
            return block;
        }
        return null;
    }

	/// <summary>
	/// In play mode, draws each block as a yellow cube, reusing the orbiter to locate it.
	/// </summary>
	void OnDrawGizmos () {
		if( Application.isPlaying ) {
            Gizmos.color = Color.yellow;
            foreach( NavBlock n in m_blocks ) {
		        m_orbit.Path = n.Path;
		        m_orbit.SideDistance = n.SideDistance;
		        m_orbit.SetAlpha( n.Alpha );
                Gizmos.DrawCube( m_orbit.SidePathPosition, Vector3.one );
            }
		}
	}
}
