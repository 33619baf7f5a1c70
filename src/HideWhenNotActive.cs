/*
 * Keeps a path segment's deforming renderers hidden until needed. The first FixedUpdate collects
 * the child renderers that carry MegaWorldPathDeform, hides them, and parks the object at -100 on
 * every axis if its path is not active. Later updates show them when the path is at or ahead of
 * the player's path. They are hidden again once it is two or more paths behind. Connect and
 * disconnect events from the game's connector show or hide them at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class HideWhenNotActive : JabJect {

    ConnectPath m_path;
    bool m_isRendering;
    List<Renderer> m_renders = new List<Renderer>();
    bool m_firstUpdate = true;
    
    List<GameObject> m_children = new List<GameObject>();
    
	void FixedUpdate () {
        if( m_firstUpdate ) {
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach( Renderer r in rs ) {
                if( r.GetComponent<MegaWorldPathDeform>() ) {
                    m_renders.Add( r );
                }
            }
            // -100 on every axis is the parking spot; the PosY > -30 test below treats it as
            // hidden.
            if( Position != Vector3.one * -100 && JabSingleton<GameManager>.Instance.Connecter.ActivePaths.IndexOf( m_path ) < 0 ) { Position = Vector3.one * -100; };
            if( renderer ) {
                renderer.enabled = false;
            }
            for( int i = 0; i < m_renders.Count; ++i ) {
                m_renders[i].enabled = false;
            }
            m_firstUpdate = false;
        }
        else if( PosY > -30 && !m_renders[0].enabled && JabSingleton<Player>.Instance.Orbit.Connecter.IndexOfActivePath( m_path ) + 1 > JabSingleton<Player>.Instance.Orbit.Connecter.IndexOfActivePath( JabSingleton<Player>.Instance.Orbit.Path ) ) {
            for( int i = 0; i < m_renders.Count; ++i ) {
                m_renders[i].enabled = true;
            }
        }
        else if( JabSingleton<Player>.Instance.Orbit.Connecter.IndexOfActivePath( m_path ) + 1 < JabSingleton<Player>.Instance.Orbit.Connecter.IndexOfActivePath( JabSingleton<Player>.Instance.Orbit.Path ) ) {
            for( int i = 0; i < m_renders.Count; ++i ) {
                m_renders[i].enabled = false;
            }
            if( Position != Vector3.one * -100 && JabSingleton<GameManager>.Instance.Connecter.ActivePaths.IndexOf( m_path ) < 0 ) { Position = Vector3.one * -100; };
        }
	}
    
    protected void Start() {
        // m_path must be set before the connect events can match it.
        m_path = GetComponent<ConnectPath>();
        JabSingleton<GameManager>.Instance.Connecter.OnPathConnect += PathConnect;
        JabSingleton<GameManager>.Instance.Connecter.OnPathDisconnect += PathDisconnect;
    }
    
    private void PathConnect ( JabJect j, object o ) {
        if( o == m_path ) {
            for( int i = 0; i < m_renders.Count; ++i ) {
                m_renders[i].enabled = true;
            }
        }
    }
    
    private void PathDisconnect ( JabJect j, object o ) {
        if( o == m_path ) {
            if( renderer ) {
                renderer.enabled = false;
            }
            for( int i = 0; i < m_renders.Count; ++i ) {
                m_renders[i].enabled = false;
            }
            // Parking also makes the PosY > -30 test in FixedUpdate fail, so the renderers stay
            // hidden there until a connect event.
            Position = Vector3.one * -100;
        }
    }
}
