/*
 * Drops a box wreck 0.1 to 0.5 alpha ahead of the player on the player's path, at a random side
 * step, backed by a navigation block.
 */
using UnityEngine;

public class BoxWreckage : RoadWreckage {
	private PathIterativeBlocks.NavBlock m_block;

    public override void Place( PathOrbiter _Orbiter ) {
        float alpha = JabSingleton<Player>.Instance.Orbit.Alpha;
        alpha += JabMath.RandomFloatInRange( 0.1f, 0.5f );
        Vector3 forward;
        m_block = JabSingleton<PathIterativeBlocks>.Instance.AddBlock( JabSingleton<Player>.Instance.Orbit.Path, alpha, JabMath.RandomIntInRange( -10, 10 ), out forward );
        // AddBlock gives null for a duplicate path, rounded alpha and side, so the wreck is
        // removed instead.
        if( m_block != null ) {
            transform.forward = forward;
            Position = m_block.Position;
        }
        else {
            Destroy( gameObject );
        }
    }
}
