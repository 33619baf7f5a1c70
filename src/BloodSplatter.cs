/*
 * Fades the tk2dSprite on this object. Start caches the sprite and zeroes its alpha, and each
 * frame Update pulls the alpha toward zero and ties ScaleY to it.
 */
using UnityEngine;

public class BloodSplatter : JabSingleton<BloodSplatter> {
	
	tk2dSprite m_bloodSplatter;
	// Use this for initialization
	protected void Start () 
	{
		print(transform.name);
		m_bloodSplatter = GetComponent<tk2dSprite>();
		Alpha = 0;
	}
	
	public void GoSplat()
	{
	
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		Alpha = JabMath.LinearMoveTowards(Alpha, 0, 1f);
		ScaleY = JabMath.LinearInterpolate(20f, 60f, Alpha);
	}
	
	float Alpha
	{
		get{ return m_bloodSplatter.color.a; }
		// Builds a new Color from the current RGB so that only the alpha changes.
		set{ m_bloodSplatter.color = new Color(m_bloodSplatter.color.r, m_bloodSplatter.color.g, m_bloodSplatter.color.b, value); }
	}
}
