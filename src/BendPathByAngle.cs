/*
 * Each frame, also in the editor, moves the knots of the attached MegaShape's first spline onto a
 * circular arc of Radius that rises HeightOffset per knot, and sets each knot's handles 50 units
 * either side along the direction from the previous knot to the next arc point.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BendPathByAngle : JabJect {

	public float HeightOffset=0.0f;
	
	public float RotationAmountFlat=1.0f;
	public float Radius=10.0f;

	protected void Update () 
	{	
		//get the mega spline for current object
		MegaShape Path=this.GetComponent<MegaShape>();
		
		List<MegaKnot> Knots=Path.splines[0].knots;



		Vector3 LastVec=Vector3.zero;
		for(int Knot=0 ; Knot<Knots.Count ; Knot++)
		{

			Vector3 Pos=Knots[Knot].p;

			float Perc=(float)(Knot)/(float)(Knots.Count-1);

			// Subtracting Radius (cos 0 = 1) shifts the arc so that knot 0, at angle 0, sits at x
			// = 0.
			Pos.x=Mathf.Cos(Perc*(JabMath.LinearInterpolate(0,Mathf.PI*2,RotationAmountFlat))) * Radius - Mathf.Cos(0) * Radius;
			Pos.z=Mathf.Sin(Perc*(JabMath.LinearInterpolate(0,Mathf.PI*2,RotationAmountFlat))) * Radius;

			Pos.y=HeightOffset*Knot;

			if(Knot==0)
			{
				print(Pos);
			}
			
			Knots[Knot].p=Pos;
			
			
			
			
			float Perc2=(float)(Knot+1)/(float)(Knots.Count-1);
			// For the last knot the next fraction goes past 1, so it wraps to the start of the
			// arc.
			if(Perc2>1)
			{
				Perc2=0;
			}
			Vector3 Pos2=Vector3.zero;
			Pos2.x=Mathf.Cos(Perc2*(JabMath.LinearInterpolate(0,Mathf.PI*2,RotationAmountFlat))) * Radius - Mathf.Cos(0) * Radius;
			Pos2.z=Mathf.Sin(Perc2*(JabMath.LinearInterpolate(0,Mathf.PI*2,RotationAmountFlat))) * Radius;
		
			Pos2.y=HeightOffset*Knot;
			
			Knots[Knot].outvec=Pos;
			Knots[Knot].invec=Pos;
			
			
			Vector3 Dir=(Pos2-LastVec).normalized;

			Knots[Knot].outvec=Pos+Dir*50.0f;
			Knots[Knot].invec=Pos-Dir*50.0f;
			

			LastVec=Pos;
		}
		
		
	}
}
