/*
 * A road prop that can register a navigation blocker as wide as itself where it is placed. It
 * removes that blocker when it is destroyed or leaves range.
 */
using UnityEngine;

public class RoadWreckage : RoadProp {
	public bool CreateNavBlocker;
	
	public override void Place (PathOrbiter _Orbiter)
	{
		// Position is set before base.Place, so it holds even when DoPlace is off.
		Position = _Orbiter.SidePathPosition + PlacementOffset;
		base.Place (_Orbiter);
		if(CreateNavBlocker){
			// The blocker's width is the renderer's world-space x size.
			m_blocker = JabSingleton<PathNavigation>.Instance.AddBlocker(_Orbiter.Path,_Orbiter.Alpha, _Orbiter.SideDistance,renderer.bounds.size.x,gameObject);
		}
	}
	private PathNavigation.PathBlocker m_blocker;
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		if(JabSingleton<PathNavigation>.IsAlive &&  m_blocker != null){
			JabSingleton<PathNavigation>.Instance.RemoveBlocker(m_blocker);
			m_blocker = null;
		}
	}
	protected override void OnOutOfRangeDestroy ()
	{
		base.OnOutOfRangeDestroy ();
		// Destroy only takes effect at the end of the frame, so the blocker is removed here and
		// then cleared, which keeps OnDestroy from removing it a second time.
		if(m_blocker != null){
			JabSingleton<PathNavigation>.Instance.RemoveBlocker(m_blocker);
			m_blocker = null;
		}
	}
}
