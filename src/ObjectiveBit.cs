/*
 * Displays one objective row with its description and score, growing from zero scale after SetID.
 * On a panel that pays points, it counts its score down into the result screen's running total, 10
 * per frame, and then fades in its completed stamp. A static list of all live rows makes
 * lower-numbered ranks finish counting before higher ones start. FadeOut waits a rank-based delay,
 * then shrinks the row to zero, destroys it and raises OnFadeOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class ObjectiveBit : JabJect {

	public const string ObjectiveAnimationDisplayed = "ObjectiveAnimationDisplayed";
	
	public tk2dTextMesh   Description;
	public tk2dTextMesh   ScoreToGive;
	public tk2dSprite     Icon;

	public CompletedStamp Completed;
	
	public ObjectiveID   Objective { get; private set; }
	
	DisplayState 		 m_state 		    = DisplayState.Fade_In;
	/// <summary>
	/// This list is shared by every row: rows add themselves in Start and remove themselves in
	/// OnDestroy.
	/// </summary>
	static List<ObjectiveBit> m_allBits = new List<ObjectiveBit>();

	bool 				 m_objectiveSet     = false;
	
	bool 				 m_paysPoints;
	
	float         		 m_moveTimer 	    = 0;
	
	int 				 m_rank;
	
	Vector3 			 m_initialLocalScale= Vector3.one;
	
	public JabJect.EventOccured  OnFadeOut;
	
	Vector3				 m_targetScale 	= Vector3.one;
	Vector3     		 m_previousScale    = Vector3.one;	

	float 				 m_fadeOutDelay;
    List<tk2dSprite>     m_sprites = new List<tk2dSprite>();


    private void OnDestroy()
    {
        m_allBits.Remove(this);
    }
	
	public void FadeOut()
	{
		// The delay grows with rank: rank 0 waits 0, rank 1 about 0.17 and rank 2 about 0.33
		// seconds, so rows leave one after another.
		m_fadeOutDelay = JabMath.LinearInterpolate(0, 0.5f, m_rank / 3f);

		
		m_state		= DisplayState.Fade_Out; 
		m_moveTimer = 0;
		
		m_targetScale = Vector3.zero;
		// The shrink starts from the current scale, and resetting the timer makes Update run it.
		m_initialLocalScale = LocalScale;
		
		AllowFadeOut = false;
	}
	
	public void SetID( ObjectiveID _Objective, int _Rank, bool _DoPointAnimation)
	{
		// Ranks 0 to 2 get fixed vertical slots; any other rank keeps its current Y.
		switch (_Rank)
		{
		case 0:
			LocalPosY = 0.2839528f;
			break;
		case 1:
			LocalPosY = -0.1578742f;
			break;
		case 2:
			LocalPosY = -0.6044059f;
			break;
		}
		
		m_rank = _Rank;
		
		Objective = _Objective;		
			
		Description.text = JabSingleton<ObjectiveManager>.Instance.GetObjective(_Objective).Description;
		ScoreToGive.text = JabSingleton<ObjectiveManager>.Instance.GetObjective(_Objective).Score.ToString();
		
		Description.Commit();
		ScoreToGive.Commit();	
		
		m_objectiveSet = true;
		m_paysPoints = _DoPointAnimation;
		
		m_initialLocalScale = LocalScale;
		m_targetScale = m_initialLocalScale;
		// The row starts at zero scale, and Update grows it back to the recorded scale.
		LocalScale = Vector3.zero;
		
		// On a paying panel, a completed objective whose rank key is already set shows its stamp
		// at once with a score of 0, so nothing is counted again. The key is set either way. On a
		// non-paying panel, a completed objective only shows its stamp.
		if( PlayerPrefs.GetInt(Objective.ToString()) > 0 && _DoPointAnimation)
		{
			
			if( PlayerPrefs.GetInt(ObjectiveAnimationDisplayed+Rank) > 0)
			{
				Completed.InstantDisplay();

				ScoreToGive.text = "0";
				ScoreToGive.Commit();
			}

			
			PlayerPrefs.SetInt(ObjectiveAnimationDisplayed + Rank, 1);
		}
		else if( _DoPointAnimation == false && PlayerPrefs.GetInt(Objective.ToString()) > 0)
		{
			Completed.InstantDisplay();
			
		}
		
		
	}
	
	public enum DisplayState
	{
		Fade_In,
		Fade_Out,
		On_Display,
	}
	
	public bool AllowFadeOut { get; set; }
	
	protected void Update()
	{
		if (m_state == DisplayState.Fade_In)
		{
			// Fade_In lasts exactly one frame; the grow animation runs through m_moveTimer
			// regardless of state.
			m_state = DisplayState.On_Display;
		}
		
		// Adds the objective's points to saved cash once, on the first frame of a row built by a
		// panel that adds points (results), so leaving at once still pays; pause rows pay nothing.
		if (PlayerPrefs.GetInt(Objective.ToString()) > 0 && AddedTotalScore == false && m_paysPoints)
		{
			JabSingleton<GameSettings>.Instance.TotalSavedCash += int.Parse(ScoreToGive.text);	
			AddedTotalScore = true;
		}
		

		
		// While the timer is below 1 the row is still scaling, so point counting waits for the
		// animation to end. The delay is zero until FadeOut sets it.
		if ( m_moveTimer != 1f)
		{
			if (m_fadeOutDelay > 0)
			{
				m_fadeOutDelay -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
				
				return;
			}
				
			
			m_moveTimer = JabMath.MoveTowards( m_moveTimer, 1f, 10f, 0.001f);
			
			LocalScale = JabMath.LinearInterpolate( m_initialLocalScale, m_targetScale, m_moveTimer);
			
			if (m_moveTimer == 1 && m_state == DisplayState.Fade_Out)
			{ 
				// Unity defers Destroy to the end of the frame, so OnFadeOut still receives a live
				// object.
				Destroy(gameObject);
				
				if (OnFadeOut != null)
				{
					OnFadeOut(this, null);
				}
			}
		}
		else if (m_state == DisplayState.On_Display)
		{
			// Counting runs only after the display allows it and while no lower-ranked row is
			// giving points away. Each frame moves 10 points, or the remainder, into
			// TotalCashToAddUp; a score of 25 goes 15, 5, 0, and the stamp fades in at 0.
			if ( int.Parse(ScoreToGive.text) > 0 && PlayerPrefs.GetInt(Objective.ToString()) > 0 && AllowFadeOut == true)
			{
				if (HigherRankGivingPointsAway() == false)
				{
					int points = int.Parse(ScoreToGive.text);
					
					if ( points >= 10)
					{
						points -=10;
						
						ScoreToGive.text = points.ToString();
						ScoreToGive.Commit();
						
						JabSingleton<ResultScreen>.Instance.TotalCashToAddUp += 10;
					}
					else
					{
						int amountToGive = points;
						
						points -=( amountToGive);
						
						if (points != 0)
						{
							print ("ODD: " + points);
						}
						
						ScoreToGive.text = points.ToString();
						ScoreToGive.Commit();
						
						
						
						JabSingleton<ResultScreen>.Instance.TotalCashToAddUp += amountToGive;
					}
					
					if (points == 0)
					{
						Completed.FadeIn();
					}
					
					// GivingPointsAway stays true until the stamp has finished fading in, which
					// holds back rows with a greater Rank until then.
					GivingPointsAway = true;
				}
			}
			else if (Completed.FadeInComplete == true)
			{
				
				GivingPointsAway = false;
			}
		}
	}
	
	protected void Start()
	{
		AddedTotalScore = false;
		
		m_allBits.Add(this);
		
		foreach ( tk2dSprite sprite in GetComponentsInChildren<tk2dSprite>())
		{
			m_sprites.Add(sprite);
		}
	}
	
	public DisplayState State
	{
		get
		{ return m_state; }
	}
	
	public int Rank 
	{
		get
		{ return m_rank; }
	}
	
	public bool IsReadyToGo
	{
		get
		{
			// A row is ready when its score has reached 0 and it is not mid-count;
			// ObjectiveDisplay waits for every row to be ready.
			return ScoreToGive.text == "0" && GivingPointsAway == false;
		}
	}
	
	public bool GivingPointsAway { get; private set; }
	
	bool AddedTotalScore { get; set; }
	
	/// <summary>
	/// Lower Rank numbers go first, so rank 2 waits while rank 0 or rank 1 is counting.
	/// </summary>
	bool HigherRankGivingPointsAway()
	{
		for( int i = 0; i < m_allBits.Count; i++)
		{
			if (m_allBits[i].Rank < Rank && m_allBits[i].GivingPointsAway == true)
			{
				return true;
			}
		}
		
		return false;
	}
}
