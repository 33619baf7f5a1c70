/*
 * A loose newspaper that explosion forces push away while the player is within 5 units. It
 * destroys itself once its distance to PlayerRoot exceeds both m_lastPlayerDistance and 10 units.
 */
using UnityEngine;

public class NewsPaper : RoadProp
{

    public override void Place(PathOrbiter _Orbiter)
    {
        base.Place(_Orbiter);

        // Sunk 0.3 units after the base placement and turned to a random heading.
        PosY -= 0.3f;
        transform.Rotate(Vector3.up, JabMath.RandomFloatInRange(0.0f, 360.0f));
    }

    protected override void Update()
    {
        base.Update();
        if ((Position - JabSingleton<Player>.Instance.Position).magnitude < 5.0f)
        {
            rigidbody.AddExplosionForce(30.0f, JabSingleton<Player>.Instance.Position, 5.0f);
        }

        if ((Position - JabSingleton<PlayerRoot>.Instance.Position).magnitude > m_lastPlayerDistance)
        {
            if ((Position - JabSingleton<PlayerRoot>.Instance.Position).magnitude > 10.0f)
            {
                Destroy(gameObject);
            }
        }
    }

    public void Jump(Vector3 _OriginPoint)
    {
        // Jitter of up to 0.4 per axis around the origin, then a random force of 60 to 300 within
        // a radius of 10 from that origin.
        Position = _OriginPoint + JabMath.RandomVectorInRange(-0.4f, 0.4f);
        rigidbody.AddExplosionForce(JabMath.RandomFloatInRange(60.0f, 300.0f), _OriginPoint, 10.0f);
    }
}
