/*
 * Counts the distance of the run by adding the player's orbit speed times the fixed game step in
 * each FixedUpdate. It shows the distance as a whole number and completes the 100, 500, 1000 and
 * 2000 meter objectives once they are passed while active. It reads the best distance from
 * PlayerPrefs at Start and on each reset or main-menu event. It places one Milestone sign for that
 * record when the run comes within 300 of it. OnDestroy unhooks the handlers only if GameManager
 * still exists.
 */
using UnityEngine;

public class DistanceCounter : JabSingleton<DistanceCounter> 
{
	/// <summary>
	/// Distance before the old record at which its sign is spawned.
	/// </summary>
	private const float MaxDistTravelBeforeSignPlace = 300f;
	
	public GameObject MilestoneMarker;
	bool m_placedLastBestDistanceSign = false;
	float m_lastBestDistanceTravelled;
	
	tk2dTextMesh m_textDisplay;
	Vector3 m_playerLastPos = Vector3.zero;
	
	void FixedUpdate()
	{
		// Zero marks "not yet seen", so the first step only records a position and adds no
		// distance.
		if( m_playerLastPos == Vector3.zero )
		{
			m_playerLastPos = JabSingleton<Player>.Instance.Orbit.Position;
			return;
		}
		
		// Example: speed 10 with a 0.02 step adds 0.2.
		DistanceTravelledLastFixedUpdate = JabSingleton<Player>.Instance.Orbit.Speed * JabSingleton<JabTime>.Instance.FixedGameDeltaTime;
		DistanceTravelled += DistanceTravelledLastFixedUpdate;
		
		// Every threshold is checked on every step, and completion depends on the objective still
		// being active.
		if( DistanceTravelled > 100.0f && JabSingleton<ObjectiveManager>.Instance.IsActiveObjective( ObjectiveID.HUNDREDMETERS ) )
		{
			JabSingleton<ObjectiveManager>.Instance.CompleteObjective( ObjectiveID.HUNDREDMETERS );
		}
		
		if( DistanceTravelled > 500.0f && JabSingleton<ObjectiveManager>.Instance.IsActiveObjective( ObjectiveID.FIVEHUNDREDMETERS ) )
		{
			JabSingleton<ObjectiveManager>.Instance.CompleteObjective( ObjectiveID.FIVEHUNDREDMETERS );
		}
		
		if( DistanceTravelled > 1000.0f && JabSingleton<ObjectiveManager>.Instance.IsActiveObjective( ObjectiveID.ONEK ) )
		{
			JabSingleton<ObjectiveManager>.Instance.CompleteObjective( ObjectiveID.ONEK );
		}
		
		if( DistanceTravelled > 2000.0f && JabSingleton<ObjectiveManager>.Instance.IsActiveObjective( ObjectiveID.TWOTHOUSANDMETERS ) )
		{
			JabSingleton<ObjectiveManager>.Instance.CompleteObjective( ObjectiveID.TWOTHOUSANDMETERS );
		}
		
		m_textDisplay.text = ( (int)DistanceTravelled ).ToString();
		m_textDisplay.Commit();
		m_playerLastPos = JabSingleton<Player>.Instance.Orbit.Position;
		
		// Place the last best distance run marker
		if( m_lastBestDistanceTravelled > 0f
			&& !m_placedLastBestDistanceSign
			&& Mathf.Abs( DistanceTravelled - m_lastBestDistanceTravelled ) < MaxDistTravelBeforeSignPlace
			)
		{
			m_placedLastBestDistanceSign = true;
			
			Milestone lastBestSignInstance = ( Instantiate( MilestoneMarker ) as GameObject ).GetComponent<Milestone>();
			lastBestSignInstance.PlaceAtDistanceFromPlayer( m_lastBestDistanceTravelled - DistanceTravelled );
			lastBestSignInstance.Text = "Last Best Run: " + ( (int)m_lastBestDistanceTravelled ).ToString();
			// Parented under TargetPopulate with the rest of the populated track objects.
			lastBestSignInstance.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
		}
	}
	
	protected void Start() 
	{
		m_textDisplay = GetComponent<tk2dTextMesh>();
		
		m_lastBestDistanceTravelled = PlayerPrefs.GetFloat( GameSettings.LongestDistanceTravelled );
		
		JabSingleton<GameManager>.Instance.OnGameReset += Restart;
		JabSingleton<GameManager>.Instance.OnMainMenu += Restart;
	}
	
	/// <summary>
	/// Reloads the best distance so a record saved in the last run is used, and marked, in the next one.
	/// </summary>
	void Restart( JabJect _Sender, object _Data )
	{
		m_lastBestDistanceTravelled = PlayerPrefs.GetFloat( GameSettings.LongestDistanceTravelled );
		m_placedLastBestDistanceSign = false;
		DistanceTravelled = 0.0f;
		DistanceTravelledLastFixedUpdate = 0.0f;
	}
	
	void OnDestroy()
	{
		if( JabSingleton<GameManager>.IsAlive )
		{
			JabSingleton<GameManager>.Instance.OnGameReset -= Restart;
			JabSingleton<GameManager>.Instance.OnMainMenu -= Restart;
		}
	}
	
	/// <summary>
	/// Read by other code and written only by this class.
	/// </summary>
	public float DistanceTravelled
	{
		get;
		private set;
	}
	
	public float DistanceTravelledLastFixedUpdate
	{
		get;
		private set;
	}
}
