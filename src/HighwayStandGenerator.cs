/*
 * Edit-mode tool: setting FillHerUp spawns a Stand every 10 length units along the arc shape,
 * parented here. The flag is then cleared so the fill runs once per setting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HighwayStandGenerator : JabJect {

    public GameObject Stand;
    public bool FillHerUp;
    
	protected void Update () {
	    if( FillHerUp ) {
	        FillHerUp = false;
            for( int len = 0; len < GetComponent<MegaShapeArc>().CalcLengthOnce; len += 10 ) {
                float alpha = len / GetComponent<MegaShapeArc>().CalcLengthOnce;
                GameObject stand =  (GameObject)Instantiate( Stand, GetComponent<MegaShapeArc>().InterpCurve3D( 0, alpha, true ), Quaternion.identity );
                stand.transform.parent = transform;
            }
        }
	}
}
