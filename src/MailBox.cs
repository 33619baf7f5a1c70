/*
 * A mailbox placed 5 units to one side of the path and set on the floor. It spawns five NewsPaper
 * copies, flung from just above it, on the first collision, on a BikeProjectile or an object named
 * Bike entering its trigger, or on its DestroyableNode exploding.
 */
using UnityEngine;

public class MailBox : RoadProp
{
    public NewsPaper Paper;
    private bool m_papersSpawned;

    public override void Place(PathOrbiter _Orbiter)
    {
        // One random result puts it at -5; every other result puts it at 5.
        if (JabMath.RandomIntInRange(0, 3) == 2)
        {
            _Orbiter.SetSideDistance(-5);
        }
        else
        {
            _Orbiter.SetSideDistance(5);
        }
        // Sets the position directly; base.Place is not called.
        Position = _Orbiter.SidePathPosition;

        JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.0f);

        transform.forward = _Orbiter.PathForward;
    }

    private void Exploded(JabJect j, System.Object d)
    {
        if(!m_papersSpawned)
        {
            SpawnPapers();
        }
    }
    
    private void OnCollisionEnter(Collision _Col)
    {
        if (!m_papersSpawned)
        {
            SpawnPapers();
        }
    }

    void SpawnPapers()
    {
        // Set first, so the three paths into this method spawn papers only once.
        m_papersSpawned = true;
        for (int i = 0; i < 5; ++i)
        {
            NewsPaper paper = (GameObject.Instantiate(Paper.gameObject) as GameObject).GetComponent<NewsPaper>();
            // Every paper starts half a unit above the mailbox, and Jump adds its own jitter and
            // force.
            paper.Jump(Position + Vector3.up * 0.5f);
        }

    }

    void OnTriggerEnter(Collider _Col)
    {
        if (!m_papersSpawned)
        {
            if (_Col.GetComponent<BikeProjectile>() || _Col.name == "Bike")
            {
                SpawnPapers();
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        // The explosion hookup happens only when a DestroyableNode is attached.
        if (GetComponent<DestroyableNode>())
        {
            GetComponent<DestroyableNode>().OnExplosion += Exploded;
        }
    }

}
