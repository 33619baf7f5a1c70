/*
 * Does the normal placement, then copies the placing orbiter's connecter, path, alpha and side
 * distance onto the gargoyle's own PathOrbiter and gives it a speed of -10.
 */
using UnityEngine;

public class Gargoyle : RoadProp
{
    public const string FlyAnim="flyingfast";
    public const string FlyGlide="flyglide";


    public override void Place(PathOrbiter _Orbiter)
    {
        base.Place(_Orbiter);
        
        PathOrbiter Orb = GetComponent<PathOrbiter>();
        Orb.Connecter = _Orbiter.Connecter;
        Orb.Path = _Orbiter.Path;
        Orb.SetAlpha(_Orbiter.Alpha);
        Orb.Speed = -10.0f;
        Orb.SideDistance = _Orbiter.SideDistance;
    }
}
