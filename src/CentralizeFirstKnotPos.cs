/*
 * Puts this object under a new empty parent placed at its MegaShape's first knot. It then moves
 * that parent to the original position and turns it to face opposite the original forward, which
 * pivots the path about that knot.
 */
using UnityEngine;

public class CentralizeFirstKnotPos : JabJect {

	// Use this for initialization
	protected void Start () {
	
		Vector3 OriginalPos=Position;
		Vector3 OriginalForward=this.transform.forward;
		
		
		MegaShape Path=transform.GetComponent<MegaShape>();
		
		Vector3 RelativeFirstKnotPos=Path.GetKnotPos(0 ,0);
		
		GameObject NewParent=new GameObject();
		NewParent.transform.position=this.transform.TransformPoint(RelativeFirstKnotPos);
		
		
		this.transform.parent=NewParent.transform;
		NewParent.transform.position=OriginalPos;
		NewParent.transform.forward=-OriginalForward;
	
	}
	

}
