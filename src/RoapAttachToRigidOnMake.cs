using UnityEngine;

/// <summary>
/// Joins Target to this object with a fixed joint and damps it heavily until it settles.
/// </summary>
public class RoapAttachToRigidOnMake : JabJect {
	public Rigidbody Target;
	// Use this for initialization
	protected void Start () {
		Target.position = Position;
		FixedJoint fixedJoint = gameObject.AddComponent<FixedJoint>();
		
		// Drag of 50 keeps the joined body from jolting while the joint takes hold.
		Target.drag = 50;
		Target.angularDrag = 50;
		fixedJoint.connectedBody = Target;
	}
	protected void Update(){
		// Once Target is nearly still (below 0.05), its drag eases toward zero by 1 a second and
		// angular drag drops to 0.05.
		if(Target.velocity.magnitude < 0.05f){
			Target.drag = JabMath.LinearMoveTowards(Target.drag,0,1);
			Target.angularDrag = 0.05f;
		}
	}
}
