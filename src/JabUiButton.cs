/*
 * While pressed, hides this button's renderer and shows the Hover sprite instead. MouseUp restores
 * them, and so does Update on any frame the left button is not held. Nothing changes when Hover is
 * unset.
 */
using UnityEngine;

public class JabUiButton : JabUIObj {
public tk2dSprite Hover;
	
protected virtual void Start()
{
	if(Hover!=null)
	{
		Hover.renderer.enabled=false;
	}
}	
	
protected override void MouseDown(Vector3 _Pos)
{
	base.MouseDown(_Pos);
	if(Hover!=null)
	{
		renderer.enabled=false;
		Hover.renderer.enabled=true;
	}
}
protected override void MouseUp()
{
	base.MouseUp();
	if(Hover!=null)
	{
		renderer.enabled=true;
		Hover.renderer.enabled=false;
	}
}
protected override void Update()
{
	base.Update();
	if(!Input.GetMouseButton(0))
	{
		if(Hover!=null)
		{
			renderer.enabled=true;
			Hover.renderer.enabled=false;
		}
	}
}
}
