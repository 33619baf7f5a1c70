using UnityEngine;

public class EnemyPopulate : JabJect {

	public Transform PopulateTarget;

	public RoadProp[] Props;

	public PathOrbiter PlayerOrbiter;

	public float PopulateFrequency = 1f;
	public float DistanceFromPlayerToPopulate = 250;
	public float DistanceFudge = 30;
	public float PopulateFudge = 0.1f;
	
	float m_distanceToNextProp = 0;
	
	private int m_madeLast = -1;

	public virtual RoadProp GetRandomPropToPlace()
	{
		// The first roll only guards against an empty array, where the index comes back negative
		// and nothing is placed.
		int i = JabMath.RandomIntInRange(0, Props.Length);
		if(i<0) return null;
		if (Props.Length > 1) {
				// With more than one prop the roll repeats while it hits m_madeLast, which is
				// never set here and stays -1.
				do {
						i = JabMath.RandomIntInRange (0, Props.Length);
				} while (i == m_madeLast);
		}
		return Props [i];
	}

	protected virtual RoadProp DoPlace(PathOrbiter orbiter, RoadProp _ToMake)
	{
		if (_ToMake == null) 
		{
			return null;
		}
		RoadProp prop = (Instantiate(_ToMake.gameObject) as GameObject).GetComponent<RoadProp>();
		
		prop.transform.position = orbiter.SidePathPosition + Vector3.up;
		prop.Place(orbiter);
		
		prop.transform.parent = PopulateTarget;
		return prop;
	}
	
	protected virtual RoadProp DoPlace(PathOrbiter orbiter)
	{
		return DoPlace(orbiter, GetRandomPropToPlace());
	}

	/// <summary>
	/// Raises the fixed update event.
	/// Reduces our road prop counter if our player is driving.
	/// </summary>
	protected virtual void FixedUpdate ()
	{
		// The counter is measured in distance, so no props spawn while the player is standing
		// still.
		m_distanceToNextProp -= JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
	}
	
	/// <summary>
	/// Raises the update event.
	/// If our reduces road prop indicates it is time to spawn, spawn.
	/// </summary>
	protected virtual void Update ()
	{
		if (m_distanceToNextProp<0) { // time to do the populate!
			// The next spawn comes after PopulateFrequency, plus or minus PopulateFudge, more
			// units of distance.
			m_distanceToNextProp = PopulateFrequency + JabMath.RandomFloatInRange(-PopulateFudge, PopulateFudge);
			
			PathOrbiter orbiter = GetComponent<PathOrbiter> ();
			if (PlayerOrbiter.Connecter!=null) {
				// The spawn point is 250 ahead, plus or minus 30 by default, along the player's
				// own path.
				float dist = DistanceFromPlayerToPopulate + JabMath.RandomFloatInRange (-DistanceFudge, DistanceFudge);
				orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
				orbiter.SetAlpha (JabSingleton<Player>.Instance.Orbit.Alpha);
				orbiter.OffsetByAlphaGuesstimate (dist);
				DoPlace (orbiter);
			}
			// The orbiter is only used as a placement point, so it is kept still.
			orbiter.Speed = 0;
		}
	}
}
