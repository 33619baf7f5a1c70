using UnityEngine;

/// <summary>
/// A singleton holding a reference to each prop spawner, plus fixed start and final spawn values
/// per prop type, a MaxDistance of 10000 and a 300-unit player travel value before a rival spawn;
/// its FixedUpdate has an empty body.
/// </summary>
public class PopulateRegulator : JabSingleton<PopulateRegulator> {

	/// <summary>
	/// In every pair the start value is larger than the final one, e.g. road wreckage 100 to 50,
	/// zombies 10 to 1, gargoyles 4 to 0.75.
	/// </summary>
	private const float m_startRoadWreckagePopulate = 100f;
	private	const float m_finalRoadWreckagePopulate = 50f;
	
	private const float m_startZombiePopulate = 10f;
	private const float m_finalZombiePopulate = 1f;
	
	private const float m_startBillboardPopualte = 80f;
	private const float m_finalBillboardPopualte = 20f;
	
	private const float m_startLongCarPopulate = 80f;
	private const float m_finalLongCarPopulate = 30f;

	private const float m_startCratePopulate = 100f;
	private const float m_finalCratePopulate = 50f;
	
	private const float m_startGargoylePopulate = 4;
	private const float m_finalGargoylePopulate = 0.75f;
	
	private const float MaxDistance = 10000;
	
	public EnemyPopulate BikePopulate;
	public EnemyPopulate LongCarPopulate;
	public EnemyPopulate RoadWreckagePopulate;
	public EnemyPopulate ShotgunPopulate;
	public EnemyPopulate ZombiePopulate;
	public EnemyPopulate GargoylePopulate;	
	public EnemyPopulate BillboardPopulate;
	public EnemyPopulate CratesPopulate;
	public EnemyPopulate RampPopulate;
	
	private float m_playerTravelBeforeRivalSpawn = 300;
	
	private void FixedUpdate()
	{
	}
}
