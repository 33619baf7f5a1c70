/*
 * Combine copies each knot of each spline in Splines, in order, into the first spline of this
 * object's MegaShape, creating the component or the spline if needed. It then recalculates the
 * length, rebuilds the mesh and disables the shape. Shape stays null until Combine has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombineSplines : JabJect {
	
	
	public MegaShape[] Splines;
	MegaShape m_Shape=null;
	
	public MegaShape Shape
	{
		get { return m_Shape;}	
	}
	
	public void Combine()
	{
		m_Shape=GetComponent<MegaShape>();

		if(m_Shape==null)
		{
		
			this.gameObject.AddComponent<MegaShape>();
			m_Shape=GetComponent<MegaShape>();
		}
		

		m_Shape.enabled=true;
		
		if(m_Shape.splines.Count==0)
		m_Shape.NewSpline();
		List<MegaKnot> Knots=m_Shape.splines[0].knots;
		
		Knots.Clear();
		
		foreach(MegaShape _Spline in Splines)
		{
			
			foreach(MegaSpline _Segment in _Spline.splines)
			{
				
				
				foreach(MegaKnot _Knot in _Segment.knots)
				{
					
					
				MegaKnot NewKnot=new MegaKnot();
				NewKnot.invec=_Knot.invec;
				NewKnot.outvec=_Knot.outvec;
				NewKnot.length=_Knot.length;
				NewKnot.notlocked=_Knot.notlocked;
				NewKnot.seglength=_Knot.seglength;
					
				NewKnot.p=_Knot.p;
					
				Knots.Add(NewKnot);
					}
				
				
			}
			
			
		}
		
		// The index only advances when no match is found, so a run of equal positions collapses to
		// its last knot.
		for(int Knot=0; Knot<Knots.Count-1 ; )
		{
			if(Knots[Knot].p == Knots[Knot+1].p)
			{
				Knots.RemoveAt(Knot);
			}
			else
			{
				Knot++;
			}
		}


		m_Shape.CalcLength();
		m_Shape.BuildMesh();

		m_Shape.enabled=false;
		
		
	}

}
