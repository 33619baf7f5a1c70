using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits beside BikerRagdoll: for a short time after a crash the rider's colliders are off, so the
/// thrown rider does not collide with the bike it was sitting in.
/// </summary>
public class BikerRagdollTempNoCollision : JabJect
{
	List<Collider> m_disabled = new List<Collider>();
	float m_timer;

	public void BeginTimer(float _Seconds)
	{
		foreach (Collider col in GetComponentsInChildren<Collider>())
		{
			if (col.enabled)
			{
				col.enabled = false;
				m_disabled.Add(col);
			}
		}
		m_timer = Mathf.Max(m_timer, _Seconds);
	}

	protected void Update()
	{
		if (m_disabled.Count == 0)
		{
			return;
		}
		m_timer -= Time.deltaTime;
		if (m_timer <= 0.0f)
		{
			// Only the colliders this turned off come back on.
			foreach (Collider col in m_disabled)
			{
				if (col != null)
				{
					col.enabled = true;
				}
			}
			m_disabled.Clear();
		}
	}
}
