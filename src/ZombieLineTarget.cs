/*
 * Adds nothing to RoadProp; ZombieStraightLinePopulate holds one as its Target.
 */
using UnityEngine;

public class ZombieLineTarget : RoadProp {
}
