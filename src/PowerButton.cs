/*
 * An on-screen power button that shows a Number label, drives a child CircularFadeOut from Prop,
 * and calls Clicked on each frame AnyFirstIntersectingFingers reports a finger on its layer. Start
 * snaps it to the right or left screen edge.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PowerButton : JabUIObj 
{
	#region Editor Related
	public int Number = 0;
	public tk2dTextMesh Text;
	
	public PowerButton()
	{
		
	}
	
	public float Prop = 0;
	
	int m_lastNumber = 0;
	CircularFadeOut m_fadeOut;
	
	/// <summary>
	/// RightAlign is private and starts as true, so Start takes the right-edge branch.
	/// </summary>
	bool RightAlign= true;
	
	public bool IsPressed
	{
		get
		{
			
			List<JabInput.FingerIDTrack> FingerTracks;
			JabSingleton<JabInput>.Instance.FingerIntersect(ObjectCamera, gameObject.layer, out FingerTracks);
			
			return AnyFirstIntersectingFingers(FingerTracks);
		}
		
	}
	

	#endregion	
	protected void Start () 
	{
		 
		 
		if (RightAlign == true)
		{
			PosX = ObjectCamera.ScreenToWorldPoint( new Vector3( ObjectCamera.GetScreenWidth(), PosY , PosZ)).x;
		}
		else
		{
			PosX = ObjectCamera.ScreenToWorldPoint( new Vector3( 0, PosY, PosZ)).x;			
		}
		
		m_fadeOut = transform.GetComponentInChildren<CircularFadeOut>();
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		
		// The label is rebuilt only when Number changes, so Commit is not called every frame.
		if (m_lastNumber != Number)
		{
			m_lastNumber = Number;

			Text.text = Number.ToString();
			
			Text.Commit();
		}
		
		m_fadeOut.RotationPercent = Prop;
		
		List<JabInput.FingerIDTrack> FingerTracks;
		JabSingleton<JabInput>.Instance.FingerIntersect(ObjectCamera, gameObject.layer, out FingerTracks);
	    
		bool IsPressed =  AnyFirstIntersectingFingers(FingerTracks);
		
		if (IsPressed == true)
		{
			Clicked();
		}
		
	
	}
}
