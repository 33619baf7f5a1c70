/*
 * A panel that holds three ObjectiveBit rows built from the objective IDs saved in PlayerPrefs. It
 * starts off the right of the screen and slides to local X 0. When ActivelyAddPoints is set, it
 * lets the rows count their points, and once every row is ready it fades them out, asks
 * ObjectiveManager for new goals and builds fresh rows. ExitObjectiveDisplay slides the panel back
 * off screen and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveDisplay : JabJect 
{
	enum ObjectiveWindowState
	{
		Normal,
		Fade_In,
		Fade_Out
	}
	
	public bool ActivelyAddPoints = true;

	ObjectiveWindowState m_state = ObjectiveWindowState.Normal;
	
	public ObjectiveBit Bit;
	
	List<ObjectiveBit> m_objectives = new List<ObjectiveBit>();

    public Camera ObjectCamera;
	
	protected void Start()
	{		
		LoadGoals();
		
		// The start X is the screen's right edge in camera space plus half the panel width, so the
		// panel begins fully off screen.
		LocalPosX = ObjectCamera.transform.InverseTransformPoint(ObjectCamera.ScreenToWorldPoint( Vector3.one * ObjectCamera.GetScreenWidth())).x + Mathf.Abs(ActualWidth) / 2;
		
		m_state = ObjectiveWindowState.Fade_In;
	}
	
	float ActualWidth
	{
		get
		{ return Mathf.Abs(renderer.bounds.size.x); }
	}
	
	public void ExitObjectiveDisplay()
	{
		m_state = ObjectiveWindowState.Fade_Out;
	}
	
	void ContinueClicked(JabUIObj _Obj)
	{
		
	}
	
	protected void Update()
	{
		if (m_state == ObjectiveWindowState.Fade_In)
		{
			LocalPosX = JabMath.LinearMoveTowards(LocalPosX, 0f, 20f);
			if (LocalPosX == 0)
			{
				m_state = ObjectiveWindowState.Normal;
			}
		}
		
		else if (m_state == ObjectiveWindowState.Fade_Out)
		{
			// This timed destroy removes the panel after ten seconds even if LocalPosX never lands
			// exactly on the target; it is requested again on every frame of the slide.
			Destroy(gameObject, 10);
			
			float target = ObjectCamera.transform.InverseTransformPoint(ObjectCamera.ScreenToWorldPoint( Vector3.one * ObjectCamera.GetScreenWidth())).x + Mathf.Abs(ActualWidth) / 2f;
			LocalPosX = JabMath.LinearMoveTowards(LocalPosX, target, 20f);
			if (LocalPosX == target)
			{
				Destroy(gameObject);
			}
		}
		else if (ActivelyAddPoints == true)
		{
			for( int i = 0; i < m_objectives.Count; i++)
			{
				m_objectives[i].AllowFadeOut = true;
			}
			
			bool canContinue = true;
			
			foreach( ObjectiveBit o in m_objectives)
			{
				if (o.IsReadyToGo == false)
				{
					canContinue = false;	
				}
			}
			
			if( canContinue == true)
			{
				// The old rows leave the list before LoadGoals adds three new ones, so the new
				// rows are not faded out.
				FadeOutCurrentObjectives();
				JabSingleton<ObjectiveManager>.Instance.SetNewGoals();
				LoadGoals();
				
				for ( int i = 0; i < 3; i++)
				{
					// Deleting the per-rank keys lets the completion animations play again for the
					// new objectives.
					PlayerPrefs.DeleteKey(ObjectiveBit.ObjectiveAnimationDisplayed + i.ToString());
				}
			}
		}
	}
	
	void FadeOutCurrentObjectives()
	{
		for( int i = 0; i < m_objectives.Count; i++)
		{
			m_objectives[i].FadeOut();
		}
		
		m_objectives.Clear();
	}
	
	void LoadGoals()
	{		
		CreateObjectiveBit((ObjectiveID)PlayerPrefs.GetInt(ObjectiveManager.Objective1), 0, false);
		CreateObjectiveBit((ObjectiveID)PlayerPrefs.GetInt(ObjectiveManager.Objective2), 1, false);
		CreateObjectiveBit((ObjectiveID)PlayerPrefs.GetInt(ObjectiveManager.Objective3), 2, false);
	}
	
	void CreateObjectiveBit( ObjectiveID _ID, int _Rank, bool _FirstTime)
	{
		// Each row is a clone of the Bit template, parented here at the origin and shifted 0.1
		// toward negative Z. It is then given its ID, its rank and whether this panel pays points.
		ObjectiveBit row = ((GameObject)Instantiate(Bit.gameObject)).GetComponent<ObjectiveBit>();
		
		row.transform.parent = transform;
		row.transform.localPosition = Vector3.zero;
		
		row.LocalPosZ -= 0.1f;
		
		row.LocalScale = Vector3.one;
		
		row.SetID(_ID, _Rank, ActivelyAddPoints);
		
		m_objectives.Add(row);
	}
}
