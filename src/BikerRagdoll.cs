using UnityEngine;

/// <summary>
/// The rider's ragdoll. Until MakeRagdoll its bones are kinematic and ride along with the bike.
/// </summary>
public class BikerRagdoll : JabJect
{
	/// <summary>
	/// Top bone of the rider; every Rigidbody under it is a ragdoll bone.
	/// </summary>
	public Transform BipRoot;

	float m_settleTimer;

	/// <summary>
	/// Frees the bones and throws them with _Velocity under normal gravity, so a throw aimed with
	/// Physics.gravity lands where it was aimed. After _Timer seconds the bones are put to rest
	/// (kinematic again); 0 leaves them free for good, as an aimed throw needs to reach its target.
	/// </summary>
	public void MakeRagdoll(Vector3 _Velocity, float _Timer)
	{
		foreach (Rigidbody bone in BipRoot.GetComponentsInChildren<Rigidbody>())
		{
			bone.isKinematic = false;
			bone.useGravity = true;
			bone.velocity = _Velocity;
		}
		m_settleTimer = _Timer;
	}

	protected void Update()
	{
		if (m_settleTimer > 0.0f)
		{
			m_settleTimer -= Time.deltaTime;
			if (m_settleTimer <= 0.0f)
			{
				foreach (Rigidbody bone in BipRoot.GetComponentsInChildren<Rigidbody>())
				{
					bone.isKinematic = true;
				}
			}
		}
	}
}
