/*
 * A road prop whose collider is switched off on each Update and again whenever an explosion
 * happens nearby.
 */
using UnityEngine;

public class BarrierWoodenBreakable : RoadProp {
    public DestroyableNode[] Nodes;
    
    public override void ExplosionInVicinity ( Vector3 _ExplosionPosition, float _ExplostionForce, float _ExplotionRadius ) {
        collider.enabled = false;
    }
    
    protected override void Update () {
        base.Update ();
        collider.enabled = false;
    }
}
