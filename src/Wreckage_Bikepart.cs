/*
 * Handles a bike that has burst apart. BikeExploder passes one direction to every child BikePart,
 * can swap every child renderer's material, and destroys itself after 9 seconds of game time. Each
 * BikePart gets a randomised velocity and spin from that direction, stops particle emission after
 * 0.5 seconds and destroys itself after 5 seconds. BikeProjectile stores its forward axis as a
 * velocity when it starts.
 */
using UnityEngine;
using System.Collections;

public class BikeExploder : JabJect
{
    private float m_timer = 9.0f;

	public void SetVelocity(Vector3 GeneralDirection)
	{
		foreach(BikePart it in GetComponentsInChildren<BikePart>())
		{
			it.SetVelocity(GeneralDirection);
		}
	}

    public void SetMaterial(Material _Mat)
    {
        foreach(Renderer it in transform.GetComponentsInChildren<Renderer>())
        {
            it.material = _Mat;
        }
    }

    protected void Update()
    {
        m_timer -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;

        if (m_timer < 0.0f)
        {
            Destroy(gameObject);
        }
    }

}

public class BikePart : JabJect
{
    private float m_particleTimer = 0.0f;

    public void SetVelocity(Vector3 GeneralDirection)
	{
        // Temporary object used only to get a right axis perpendicular to the direction; it is
        // destroyed at the end.
        GameObject Trans = new GameObject();
        
        // A zero direction is replaced by a random nonzero one, so the orientation is always
        // defined.
        while(GeneralDirection == Vector3.zero)
        {
            GeneralDirection = JabMath.RandomVectorInRange(-1,1).normalized;
        }

        Trans.transform.forward = GeneralDirection.normalized;

		// Forward part is 0.5 to 1 times the direction, sideways -3 to 3, up 0.5 to 1; with a unit
		// direction, the sideways push can dominate.
		rigidbody.velocity = GeneralDirection*JabMath.RandomFloatInRange(0.5f, 1.0f) + Trans.transform.right*JabMath.RandomFloatInRange(-3f, 3f) + Vector3.up*JabMath.RandomFloatInRange(0.5f, 1.0f);
		rigidbody.angularVelocity = JabMath.RandomVectorInRange(-5f, 5f);

        Destroy(Trans);
	}

    /// <summary>
    /// After 0.2 seconds, moves the part to the Default layer.
    /// </summary>
    IEnumerator SwitchToDefaultLayer()
    {
        yield return new WaitForSeconds(0.2f);

        gameObject.layer = LayerMask.NameToLayer("Default");


    }

    protected void Update()
    {
        // Counts Time.deltaTime, not the JabTime game time that BikeExploder uses.
        m_particleTimer += Time.deltaTime;

        if (m_particleTimer > 0.5f)
        {
            if (particleSystem != null)
            {
                particleSystem.enableEmission = false;
            }
        }

        if (m_particleTimer > 5.0f)
        {
            Destroy(gameObject);
        }
    }

}

public class BikeProjectile : JabJect
{
    private Vector3 m_velocity = Vector3.zero;

    protected void Start()
    {
        m_velocity = transform.forward;
    }
}
