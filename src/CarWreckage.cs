/*
 * Places a car wreck 100 guess-units ahead of the player and claims three adjacent navigation
 * blocks (side - 1, side + 1, side). This stops other block-based props from landing on it. On
 * success it snaps to the floor, registers a rival hit target and turns randomly. If any block add
 * fails, the blocks already taken are released through OnOutOfRangeDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarWreckage : RoadWreckage {
	public Transform RampPos;
	public GameObject Ramp;
	/// <summary>
	/// The player counts as behind it, so it stays, until the player is over 110 units away in any
	/// direction.
	/// </summary>
	public override bool PlayerBehind { get { return ( JabSingleton<Player>.Instance.Position - Position ).magnitude <= 110; } }
	
	List<PathIterativeBlocks.NavBlock> m_blocks = new List<PathIterativeBlocks.NavBlock>();
    public override void Place( PathOrbiter _Orbiter ) {
        // AddBlock uses the step directly as side distance, so side 3 claims side distances 2, 4
        // and 3.
        int side = JabMath.RandomIntInRange( -5, 5 );
        _Orbiter.Connecter = JabSingleton<Player>.Instance.Orbit.Connecter;
        _Orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
        _Orbiter.SetAlpha( JabSingleton<Player>.Instance.Orbit.Alpha );
        _Orbiter.OffsetByAlphaGuesstimate( 100 );
        float alpha = _Orbiter.Alpha;
        Vector3 forward;
        // Alpha is on the orbiter's path, which may be a later one than the player's.
        PathIterativeBlocks.NavBlock b = JabSingleton<PathIterativeBlocks>.Instance.AddBlock( _Orbiter.Path, alpha, side - 1 );
        // On failure, blocks already in m_blocks are released by the override below.
        if( b == null ) {
			OnOutOfRangeDestroy();
			return;
		}
		m_blocks.Add( b );
		b = JabSingleton<PathIterativeBlocks>.Instance.AddBlock( _Orbiter.Path, alpha, side + 1 );
		if( b == null ) {
			OnOutOfRangeDestroy();
			return;
		}
		m_blocks.Add( b );
        b = JabSingleton<PathIterativeBlocks>.Instance.AddBlock( _Orbiter.Path, alpha, side, out forward );
        if( b == null ) {
			OnOutOfRangeDestroy();
			return;
		}
		m_blocks.Add( b );
        // Only the centre block's forward and position are used for the wreck itself.
        Forward = forward;
        Position = b.Position;
        m_propPath = b.Path;
        JabSingleton<PushToFloor>.Instance.SetToFloor( gameObject, -0.15f );
        JabSingleton<RivalHitTargets>.Instance.AddTarget ( Position );
        // Random yaw of up to 0.2π radians (about 36 degrees) either way. Wrecks on the positive
        // (left) side get a further half turn.
        transform.RotateAround( transform.up, JabMath.RandomFloatInRange( -0.2f * Mathf.PI, 0.2f * Mathf.PI ) );
        if( side > 0 ) {
            transform.RotateAround( transform.up, Mathf.PI );
        }
    }
    
	/// <summary>
	/// Releases every block this wreck took, after the base handling.
	/// </summary>
	protected override void OnOutOfRangeDestroy () {
		base.OnOutOfRangeDestroy ();
		foreach( PathIterativeBlocks.NavBlock b in m_blocks ) {
			JabSingleton<PathIterativeBlocks>.Instance.RemoveBlock( b );
		}
	}
}
