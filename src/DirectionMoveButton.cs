/*
 * An on-screen steering button. Each frame it pins itself near the left or right screen edge,
 * shows or hides itself to match the DoOnScreenControls setting, and pulses its tint until it is
 * first pressed. IsPressed tests finger intersections on this object's layer, and on the first
 * press locks the tint to white, which stops the pulse.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirectionMoveButton : JabUIObj 
{
	public bool ButtonPressed;
	public bool IsRightButton;
	
	public DirectionMoveButton()
	{
		
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (IsRightButton)
		{
			// The right button sits at 90 percent of the screen width and the left one at 10
			// percent; only X is moved.
			PosX = ObjectCamera.ScreenToWorldPoint( new Vector3( ObjectCamera.GetScreenWidth() * 0.9f, 0f, PosZ)).x;
		}
		else
		{
			PosX = ObjectCamera.ScreenToWorldPoint(new Vector3( ObjectCamera.GetScreenWidth() * 0.1f, 0f, PosZ)).x;			
		}
	
		// The collider's enabled flag serves as the current visibility, so renderer and collider
		// are toggled only when they disagree with the setting.
		if (!JabSingleton<GameSettings>.Instance.DoOnScreenControls && collider.enabled)
		{
			renderer.enabled = false;
			collider.enabled = false;
		}
		else if( JabSingleton<GameSettings>.Instance.DoOnScreenControls && collider.enabled == false )
		{
			renderer.enabled = true;
			collider.enabled = true;
		}
		
		if (ButtonPressed == false)
		{
			Color temp = GetComponent<tk2dSprite>().color;

			// The sine is mapped to the range 0 to 1, so each channel swings between 0.5 and 1
			// about every 1.6 seconds.
			temp.r = Mathf.Lerp(0.5f, 1f, ((Mathf.Sin(Time.timeSinceLevelLoad * 4) + 1) / 2));
        	temp.g = Mathf.Lerp(0.5f, 1f, ((Mathf.Sin(Time.timeSinceLevelLoad * 4) + 1) / 2));
        	temp.b = Mathf.Lerp(0.5f, 1f, ((Mathf.Sin(Time.timeSinceLevelLoad * 4) + 1) / 2));
						
			GetComponent<tk2dSprite>().color = temp;
		}
	}

	public bool IsPressed
	{
		get
		{
			List<JabInput.FingerIDTrack> FingerTracks;
			JabSingleton<JabInput>.Instance.FingerIntersect(ObjectCamera, gameObject.layer, out FingerTracks);
			
			bool IsPressed =  AnyIntersectingFingers(FingerTracks);
			
			if (ButtonPressed == false && IsPressed == true)
			{
				ButtonPressed = true;
				
				Color temp = GetComponent<tk2dSprite>().color;

				temp.r = 1;
				temp.g = 1;
				temp.b = 1;
													
				GetComponent<tk2dSprite>().color = temp;
			}
			
			return IsPressed;
		}
	}
}
