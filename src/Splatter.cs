/*
 * A blood splat that pops in, holds, then fades and destroys itself. Start gives it a random alpha
 * from 0.5 to 1, shrinks it to zero and plays the thud plus one random splat clip. Update grows it
 * back to unit scale, counts down a one-second delay, then fades the alpha to zero and destroys
 * the object.
 */
using UnityEngine;

public class Splatter : JabJect 
{
	public AudioClip[] OnSplat;
	public AudioClip Thud;
	
	tk2dSprite m_sprite;
	Vector3 m_targetScale = Vector3.one;
	float m_initialDelay = 1f;
	protected void Start () 
	{
		m_sprite = GetComponent<tk2dSprite>();
		SpriteBrightness = JabMath.RandomFloatInRange(0.5f, 1f);
		LocalScale = Vector3.zero;
		
		audio.PlayOneShot(Thud);
		
		// OnSplat needs at least one clip to pick from.
		audio.PlayOneShot(OnSplat[JabMath.RandomIntInRange(0, OnSplat.Length)]); 
	}
	
	protected void Update () 
	{
		LocalScale = JabMath.LinearMoveTowardsDeltaTime(LocalScale, m_targetScale, 15f * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
		m_initialDelay = JabMath.LinearMoveTowardsDeltaTime(m_initialDelay, 0f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
		
		// The fade waits until the delay has fully elapsed.
		if( m_initialDelay <= 0 )
		{
			SpriteBrightness = JabMath.LinearMoveTowardsDeltaTime(SpriteBrightness, 0f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
			
			if( SpriteBrightness == 0 )
			{
				Destroy( gameObject );
			}
		}
	}
	
	/// <summary>
	/// Reads and writes only the alpha channel of the sprite color.
	/// </summary>
	float SpriteBrightness
	{
		get{ return m_sprite.color.a;}
		set
		{
			Color AlphaColor = m_sprite.color;
			AlphaColor.a = value;
			m_sprite.color = AlphaColor;
		}
	}
}
