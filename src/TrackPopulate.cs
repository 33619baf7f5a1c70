using UnityEngine;

public class TrackPopulate : EnemyPopulate {

	public Charger ZombieCharger;
	
	public GameObject Rival;
	
	private float m_lastTime;
	private float m_travelDistanceToRivalSpawn = 500;
	
	protected void Start ()
	{
		// Track props come every 80 units at exactly 250 ahead, with no randomness.
		PopulateFrequency = 80;
		DistanceFromPlayerToPopulate = 250;
		PopulateFudge = 0;
		DistanceFudge = 0;
		
		JabSingleton<GameManager>.Instance.OnGameReset+=OnGameReset;
		JabSingleton<GameManager>.Instance.OnMainMenu+=OnGameReset;
	}
	private void OnDestroy()
	{
		if (JabSingleton<GameManager>.IsAlive) {
			JabSingleton<GameManager>.Instance.OnGameReset-=OnGameReset;
			JabSingleton<GameManager>.Instance.OnMainMenu-=OnGameReset;
		}
	}
	private void OnGameReset(JabJect j, object o)
	{
		m_travelDistanceToRivalSpawn=500;
	}
	
	/// <summary>
	/// Gets the random prop to place.
	/// If the player is getting close to our target rival spawn, stop showing props so that a Rival can spawn soon.
	/// also if the current rival is active and is not in battle or kicking, stop placing
	/// </summary>
	/// <returns>
	/// The random prop to place.
	/// </returns>
	public override RoadProp GetRandomPropToPlace()
	{
		// Props are held back within 250 of the next rival spawn and while a live rival is neither
		// battling nor kicking.
		if( m_travelDistanceToRivalSpawn<250f ||
			(JabSingleton<RivalBike>.IsAlive && JabSingleton<RivalBike>.Instance.BikerState != RivalBike.State.INBATTLE &&
			JabSingleton<RivalBike>.Instance.BikerState != RivalBike.State.KICKING))
		{
			return null;
		}
		m_lastTime = Time.timeSinceLevelLoad;
		return base.GetRandomPropToPlace();
	}

	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();
		
		// Check to see if it is time to spawn another rival!
		if(m_travelDistanceToRivalSpawn > 0 && !JabSingleton<RivalBike>.IsAlive) {
			m_travelDistanceToRivalSpawn -= JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
			if(m_travelDistanceToRivalSpawn<0) {	
				// The gap to the next rival grows with speed; AdditionalSpeed 2 gives 1000 + 2*500
				// = 2000.
				m_travelDistanceToRivalSpawn = 1000 + JabSingleton<Player>.Instance.AdditionalSpeed * 500;
				Instantiate(Rival);
			}
		}
	}
}
