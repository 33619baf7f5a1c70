/*
 * Keeps a static list of live enemies: each joins on Start and leaves on destroy, and counts as
 * aimable from Start until ShotgunHit clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : RoadProp
{
	public Enemy()
	{

	}

	public static List<Enemy> Enemies = new List<Enemy>();
	
	protected override void Start ()
	{
		base.Start ();
		Enemies.Add(this);
		ValidToAimAt = true;
	}
	
	public virtual void ShotgunHit()
	{
		ValidToAimAt=false;
	}
	
	bool m_validToAimAt = false;
	public bool ValidToAimAt
	{
		get { return m_validToAimAt; }
		set { m_validToAimAt = value; }
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		Enemies.Remove(this);
	}
}
