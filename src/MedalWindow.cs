/*
 * Hooks the Back button's release so it slides out the SlideInUpgrades component found among this
 * window's children.
 */
using UnityEngine;
using Color3Runtime;

public class MedalWindow : JabJect 
{
	public JabUiButton Back;
	
	protected void Start()
	{
		Back.ReleasedDelegate += OnClick;	

	}
	
	void OnClick( JabUIObj clicked)
	{
		transform.GetComponentInChildren<SlideInUpgrades>().SlideOut();
		
			
	}
}
