/*
 * A spinning cash pickup. Touching the player adds 10 cash and sends the wad flying to a
 * placeholder; when it arrives it bumps the cash camera and destroys itself. A wad the player is
 * past is removed once more than 35 units away.
 */
using UnityEngine;

public class CashWad : RoadProp {
    public AudioClip OnGrabSFX;
    
    bool m_flyingToCashWad;
    
    protected override void Update () {
        transform.RotateAround( Vector3.up, 5 * JabSingleton<JabTime>.Instance.TimeGameDeltaTime );
        if( m_flyingToCashWad ) {
            // Moves at speed 30 toward the placeholder and scales at 5 toward one; the first child
            // is removed each frame while any remain.
            Position = JabMath.LinearMoveTowards( Position, JabSingleton<CashWadPlaceHolder>.Instance.Position, 30.0f );
            LocalScale = JabMath.LinearMoveTowards( LocalScale, Vector3.one, 5.0f );
            if( transform.GetChildCount() > 0 ) {
                Destroy( transform.GetChild( 0 ).gameObject );
            }
            // Exact equality with the placeholder position ends the flight.
            if( Position == JabSingleton<CashWadPlaceHolder>.Instance.Position ) {
                JabSingleton<CashWadCam>.Instance.Bump();
                Destroy( gameObject );
            }
        }
        if( !PlayerBehind ) {
            if( ( Position - JabSingleton<PlayerRoot>.Instance.Position ).magnitude > 35 ) {
                Destroy( gameObject );
            }
        }
    }
    
    void OnTriggerEnter ( Collider _Col ) {
        // The flag blocks a second grab while the wad is already flying.
        if( _Col.GetComponent<Player>() && !m_flyingToCashWad ) {
            audio.PlayOneShot( OnGrabSFX );
            JabSingleton<Cash>.Instance.AddCash( 10 );
            m_flyingToCashWad = true;
            // Re-parenting keeps the wad attached to the placeholder as it moves.
            transform.parent = JabSingleton<CashWadPlaceHolder>.Instance.transform;
        }
    }
    
    public override void Place ( PathOrbiter _Orbiter ) {
        base.Place ( _Orbiter );
        Position += transform.up * 1;
        transform.Rotate( Vector3.right * -30 );
    }
}
