/*
 * Singleton keeping two lists used for steering along paths. One holds open side distances that
 * props such as car barriers register as the lane to aim for; the other holds width-based blockers
 * tied to a path point. BestSideDistance returns the nearest open lane ahead within a look-ahead
 * window, and WillBlock tests one given blocker. The IsBlocked and IsBlockedBy overloads scan all
 * blockers. Each query covers a forward alpha window that continues onto the next path with the
 * remainder once it passes 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathNavigation : JabSingleton<PathNavigation> {
    /// <summary>
    /// Handle returned by AddOpenSideDistance. Owners keep it to remove the same entry later, since
    /// the class has no Equals override and removal matches by reference.
    /// </summary>
    public class FreeSideDistance {
        public ConnectPath Path;
        public float Alpha;
        public float SideDistance;
    }
    
    /// <summary>
    /// Width is the full width across the path, centred on SideDistance. Object, when present,
    /// supplies the reported position.
    /// </summary>
    public class PathBlocker {
        public float Alpha;
        public float Width;
        public float SideDistance;
        public ConnectPath Path;
        public GameObject Object;
    }
    
    List<FreeSideDistance> m_pathToGo = new List<FreeSideDistance>();
    List<PathBlocker> m_blockers = new List<PathBlocker>();
    
    public FreeSideDistance AddOpenSideDistance( ConnectPath _Path, float _Alpha, float _SideDistance ) {
        FreeSideDistance open = new FreeSideDistance();
        open.Path = _Path;
        open.Alpha = _Alpha;
        open.SideDistance = _SideDistance;
        m_pathToGo.Add( open );
        return open;
    }
    
    public void RemoveSideDistance( FreeSideDistance _Dist ) {
        m_pathToGo.Remove( _Dist );
    }
    
    /// <summary>
    /// Returns _MySideDistance unchanged when nothing lies ahead. Only entries strictly ahead
    /// within _Forward count, and the nearest one wins: from alpha 0.2 with forward 0.5, entries at
    /// 0.6 and 0.3 give the side of the 0.3 entry.
    /// </summary>
    public float BestSideDistance( float _MySideDistance, ConnectPath _Path, float _Alpha, float _Forward ) {
        float toRet = _MySideDistance;
        float nearestAlpha = float.MaxValue;
        foreach( FreeSideDistance s in m_pathToGo ) {
            // nearestAlpha starts at MaxValue, so the first match in the window always wins the
            // first comparison.
            if( s.Path == _Path && s.Alpha > _Alpha && s.Alpha < _Alpha + _Forward && Mathf.Abs( nearestAlpha - _Alpha ) > Mathf.Abs( s.Alpha - _Alpha ) ) {
                nearestAlpha = s.Alpha;
                toRet = s.SideDistance;
            }
        }
        //	If no side distance was added near our point and the cars looking past the bounds of this path, suggest on the next path
        if( toRet == _MySideDistance && _Alpha + _Forward > 1 ) {
            return BestSideDistance( _MySideDistance, JabSingleton<GameManager>.Instance.Connecter.NextPath( _Path ), 0, _Forward + _Alpha - 1 );
        }
        
        return toRet;
    }
    
    /// <summary>
    /// Returns the stored record; pass that same instance to RemoveBlocker.
    /// </summary>
    public PathBlocker AddBlocker( ConnectPath _Path, float _Alpha, float _SideDistance, float _Width, GameObject _Object ) {
        PathBlocker p = new PathBlocker();
        p.Alpha = _Alpha;
        p.Width = _Width;
        p.Path = _Path;
        p.Object = _Object;
        p.SideDistance = _SideDistance;
        m_blockers.Add( p );
        return p;
    }
    
    public void RemoveBlocker( PathBlocker _B ) {
        m_blockers.Remove( _B );
    }
    
    public bool WillBlock( float _ObjectAlpha, float _Distance, float _ObjectSideDistance, float _ObjectWidth, ConnectPath _ObjectPath, RandomPathConnector _Connecter, float _BlockerAlpha, float _BlockerWidth, float _BlockerSideDistance, ConnectPath _BlockerConnectPath ) {
        // Unlike the list scans in PathIterativeBlocks, these alpha bounds are inclusive, so a
        // blocker exactly at alpha or at alpha + distance counts.
        if( _BlockerConnectPath == _ObjectPath && _BlockerAlpha >= _ObjectAlpha && _BlockerAlpha <= _ObjectAlpha + _Distance ) {
            // A blocker at side 2 with width 3 covers 0.5 to 3.5, bounds excluded.
            float leftBlocking = _BlockerSideDistance - _BlockerWidth / 2.0f;
            float rightBlocking = _BlockerSideDistance + _BlockerWidth / 2.0f;
            if( _ObjectSideDistance > leftBlocking && _ObjectSideDistance < rightBlocking ) {
                return true;
            }
        }
        // The blocker's own path stays fixed; only the object's window moves on, through the given
        // connector rather than the game manager's.
        if( _ObjectAlpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _ObjectAlpha;
            _Distance -= deltaAlpha;
            _ObjectAlpha = 0;
            return WillBlock( _ObjectAlpha, _Distance, _ObjectSideDistance, _ObjectWidth, _Connecter.NextPath( _ObjectPath ), _Connecter, _BlockerAlpha, _BlockerWidth, _BlockerSideDistance, _BlockerConnectPath );
        }
        return false;
    }
    
    public bool IsBlockedBy( float _Alpha, float _Distance, float _SideDistance, float _ObjectWidth, ConnectPath _Path, RandomPathConnector _Connecter, out Vector3 _Pos ) {
        foreach( PathBlocker p in m_blockers ) {
            if( p.Path == _Path && p.Alpha >= _Alpha && p.Alpha <= _Alpha + _Distance ) {
                // The range grows by half the object's width. A blocker of width 2 at side 1 with
                // an object of width 2 gives total 3 and covers -0.5 to 2.5.
                float totalWidth = ( p.Width + _ObjectWidth / 2.0f );
                float left = p.SideDistance - totalWidth / 2.0f;
                float right = p.SideDistance + totalWidth / 2.0f;
                if( _SideDistance > left && _SideDistance < right ) {
                    // The blocker's object position is used while it exists. Otherwise the path
                    // point at the blocker's alpha is transformed to world space.
                    if( p.Object != null ) {
                        _Pos = p.Object.transform.position;
                    }
                    else {
                        _Pos = p.Path.Shape.transform.TransformPoint( p.Path.Shape.InterpCurve3D ( 0, p.Alpha, true ) );
                    }
                    return true;
                }
            }
        }
        // With no match on this path, the rest of the window is searched on the next path, so the
        // first match by path order and then list order wins.
        if( _Alpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _Alpha;
            _Distance -= deltaAlpha;
            _Alpha = 0;
            return IsBlockedBy( _Alpha, _Distance, _SideDistance, _ObjectWidth, _Connecter.NextPath( _Path ), _Connecter, out _Pos );
        }
        _Pos = Vector3.zero;
        return false;
    }
    
    public bool IsBlockedBy( float _Alpha, float _Distance, float _SideDistance, float _ObjectWidth, ConnectPath _Path, RandomPathConnector _Connecter, out Vector3 _Pos, bool _RightSide ) {
        foreach( PathBlocker p in m_blockers ) {
            if( p.Path == _Path && p.Alpha >= _Alpha && p.Alpha <= _Alpha + _Distance ) {
                float totalWidth = ( p.Width + _ObjectWidth / 2.0f );
                float left = p.SideDistance - totalWidth / 2.0f;
                float right = p.SideDistance + totalWidth / 2.0f;
                // Only blockers on the asked side of the object count.
                if( ( _RightSide && p.SideDistance > _SideDistance ) || ( !_RightSide && p.SideDistance < _SideDistance ) ) {
                    if( _SideDistance > left && _SideDistance < right ) {
                        if( p.Object != null ) {
                            _Pos = p.Object.transform.position;
                        }
                        else {
                            _Pos = p.Path.Shape.transform.TransformPoint( p.Path.Shape.InterpCurve3D ( 0, p.Alpha, true ) );
                        }
                        return true;
                    }
                }
            }
        }
        if( _Alpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _Alpha;
            _Distance -= deltaAlpha;
            _Alpha = 0;
            return IsBlockedBy( _Alpha, _Distance, _SideDistance, _ObjectWidth, _Connecter.NextPath( _Path ), _Connecter, out _Pos, _RightSide );
        }
        _Pos = Vector3.zero;
        return false;
    }
    
    /// <summary>
    /// Same overlap test as IsBlockedBy, without reporting a position.
    /// </summary>
    public bool IsBlocked( float _Alpha, float _Distance, float _SideDistance, float _ObjectWidth, ConnectPath _Path, RandomPathConnector _Connecter ) {
        foreach( PathBlocker p in m_blockers ) {
            if( p.Path == _Path && p.Alpha >= _Alpha && p.Alpha <= _Alpha + _Distance ) {
                float totalWidth = ( p.Width + _ObjectWidth / 2.0f );
                float left = p.SideDistance - totalWidth / 2.0f;
                float right = p.SideDistance + totalWidth / 2.0f;
                if( _SideDistance > left && _SideDistance < right ) {
                    return true;
                }
            }
        }
        if( _Alpha + _Distance > 1 ) {
            float deltaAlpha = 1 - _Alpha;
            _Distance -= deltaAlpha;
            _Alpha = 0;
            return IsBlocked( _Alpha, _Distance, _SideDistance, _ObjectWidth, _Connecter.NextPath( _Path ), _Connecter );
        }
        return false;
    }
    
    void OnDrawGizmos () {
    }
}
