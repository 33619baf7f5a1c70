/*
 * A sign centered on the path that hangs a random number of random Hangers at height 10 and x from
 * -10 to 10 when it starts. It destroys itself out of range once it is more than 50 units from a
 * player who is not behind it.
 */
using UnityEngine;

public class HangingSign : RoadProp
{

    public GameObject[] Hangers;

    protected override void Start()
    {
        base.Start();
        // Counts down from a random start, so a result of 0 hangs nothing.
        for (int count = JabMath.RandomIntInRange(0, 4); count > 0 ; --count)
        {
            float x = JabMath.RandomFloatInRange(-10, 10);


            GameObject Hanger = GameObject.Instantiate(Hangers[JabMath.RandomIntInRange(0, Hangers.Length)].gameObject) as GameObject;
            Hanger.transform.parent = transform;
            Hanger.transform.localPosition = Vector3.up * 10 + Vector3.right*x;
        }
    }

    protected override void Update()
    {
        base.Update();

        // Checked every frame, so OnOutOfRangeDestroy runs on each frame the condition holds.
        if ((Position - Player.Instance.Position).magnitude > 50.0f && !PlayerBehind)
        {
            OnOutOfRangeDestroy();
        }
    }

    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SideDistance = 0.0f;
        base.Place(_Orbiter);
    }
}
