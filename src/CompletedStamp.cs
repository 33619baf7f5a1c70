/*
 * Animates a completion stamp and its Background sprite from invisible and enlarged to full
 * opacity and resting scale. Awake records the resting alpha and scale, then hides and enlarges
 * the stamp and gives it a random tilt that Background cancels. FadeIn starts a one-unit timer
 * that Update runs down, while InstantDisplay jumps straight to the end state; FadeInComplete
 * reports when the stamp has fully appeared.
 */
using UnityEngine;

public class CompletedStamp : JabJect {

	bool m_awoken = false;
	
	float m_fadeInTimer = 0;

	protected void Awake()
	{
		// This guard keeps a second Awake call from recording the already hidden, enlarged state
		// as the resting one.
		if (m_awoken == true)
		{
			return;	
		}
		
		FadeInComplete = false;
		m_awoken =true;
		
		m_normalAlpha = Alpha;
		m_normalScale = LocalScale;
		
		GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		GetComponent<tk2dSprite>().transform.localScale = GetComponent<tk2dSprite>().transform.localScale * 2f;
		
		m_largeScale = m_normalScale * 1.5f;
		
		Alpha = 0;
		LocalScale = m_largeScale;
		
		Vector3 randomRotation = Vector3.forward * JabMath.RandomFloatInRange(-10, 10);
		
		transform.Rotate(randomRotation);
		
		// Rotating Background by the opposite angle keeps it upright while the stamp is tilted by
		// up to 10 degrees either way.
		Background.transform.Rotate(-randomRotation);
	}
	
	public tk2dSprite Background;
	
	float m_normalAlpha = 1;
	Vector3 m_normalScale;
	Vector3 m_largeScale;
	
	public void InstantDisplay()
	{
		LocalScale= m_normalScale;
		Alpha = m_normalAlpha;

		FadeInComplete = true;
	}
	
	public void FadeIn()
	{
		m_fadeInTimer = 1;
	}
	
	public bool FadingIn
	{
		get
		{
			return m_fadeInTimer > 0;
		}
	}
	
	public bool FadeInComplete
	{ get; private set; }
	
	protected void Update()
	{
		if (m_fadeInTimer > 0)
		{
			m_fadeInTimer = JabMath.LinearMoveTowards(m_fadeInTimer, 0f, 1f);
			// time runs from 0 to 1 as the timer falls from 1 to 0, taking scale from large to
			// resting and alpha from 0 to 1.
			float time = 1-m_fadeInTimer;
			
			
			LocalScale = JabMath.LinearInterpolate(m_largeScale, m_normalScale, time);
			Alpha = JabMath.LinearInterpolate(0f, 1f, time);
			
			FadeInComplete = m_fadeInTimer == 0;
		}
	}
	
	float Alpha
	{
		get 
		{
			return GetComponent<tk2dSprite>().color.a;
		}
		
		set
	    {
            Color temp = GetComponent<tk2dSprite>().color;
            temp.a = value;
            GetComponent<tk2dSprite>().color = temp;
			
			temp = Background.color;
			// The background is kept at 95 percent of the stamp's alpha.
			temp.a = value *0.95f;
			Background.color = temp;
        }
	}
	
	float BGAlpha
	{
		get 
		{
			return Background.color.a;
		}
		
		set
	    {
            Color temp = GetComponent<tk2dSprite>().color;
            temp.a = value;
            GetComponent<tk2dSprite>().color = temp;
			
			temp = Background.color;
			temp.a = value *0.5f;
			Background.color = temp;

        }
	}
	
	
	
}
