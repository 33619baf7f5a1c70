/*
 * Keeps this path attached to the end of PreviousPath. ConnectTo places this object at the world
 * position of that path's last knot, faces it along that path's forward at alpha 1, and raises
 * Connected when the target changes. Update, also in the editor, calls ConnectTo whenever
 * PreviousPath differs from the last connected shape. Resynch applies the current connection
 * again.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ConnectPath : JabJect {

	public MegaShape PreviousPath;
	MegaShape m_shape;
	public delegate void OnConnect(ConnectPath _Path);
	
	public OnConnect Connected;
	
	public MegaShape Shape
	{
		get
		{
			if(m_shape==null)
			{
				m_shape=GetComponent<MegaShape>();
			}
			return m_shape;
		}
	}
	
	protected void Update()
	{
		if(PreviousPath != m_previousConnectedPath)
		{
			
			ConnectTo(PreviousPath);
			Resynch();
			
		}
		
		
		
	}
	
	//Called when an adjacent path has been changed 
	public void Resynch()
	{
		if(m_previousConnectedPath!=null)
		{
			ConnectTo(m_previousConnectedPath);
		}
	}
	
	
	
	MegaShape m_previousConnectedPath;
	
	public void ConnectTo(MegaShape _Shape)
	{
		
		
		m_previousConnectedPath=_Shape;
		
		bool Changed=false;
		
		if(PreviousPath!=_Shape)
		{
			Changed=true;
			PreviousPath=_Shape;
		}
		
		if(_Shape!=null)
		{
			Position=m_previousConnectedPath.transform.TransformPoint(m_previousConnectedPath.GetKnotPos(0 , m_previousConnectedPath.splines[0].knots.Count-1));
			this.transform.forward=m_previousConnectedPath.FindForwardAtAlphaWorld(1.0f);
			
		}
		
		if(Changed)
		{
			if(Connected!=null)
			{
				Connected(this);
			}
		}
	}
}
