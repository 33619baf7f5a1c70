/*
 * Always places m_zombieToUse, which Start sets to ZombieNormal, instead of a random prop, marks
 * the spawned zombie to count against the reserve, and hands null back to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieStraightLinePopulate : EnemyPopulate {
	
	public static bool AdhereReserveCount = true;
	public RoadProp ZombieNormal;
	public RoadProp ZombieCardboard;
	
	public ZombieLineTarget Target;
	
	private RoadProp m_zombieToUse;

	private List<Vector3> pos = new List<Vector3>();
	
	protected override RoadProp DoPlace (PathOrbiter orbiter)
	{			
		// The else branch casts to ZombieCardboard without a check, so the prefab must carry
		// Zombie or ZombieCardboard.
		RoadProp prop = base.DoPlace (orbiter, m_zombieToUse);
		Zombie z = prop as Zombie;
		if(z!= null){
			z.AdheredReservedCount=true;
		}
		else{
			(prop as ZombieCardboard).AdhereReserveCount=true;
		}	
		AdhereReserveCount=true;
		return null;
	}
	
	private void OnDrawGizmos()
		{
	}
	
	private float m_timerBeforeAnotherStraightLine = 0;
	
	protected override void Update ()
	{
		base.Update ();
		// Counts down by JabTime's game delta each frame.
		m_timerBeforeAnotherStraightLine -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
	}
	
	protected void Start ()
	{
		m_zombieToUse=ZombieNormal;
	}
}
