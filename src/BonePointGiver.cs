/*
 * On the first collision with a RoadWreckage collider, sets m_pointGiven so later hits are ignored
 * and calls CreatePoint(10).
 */
using UnityEngine;

public class BonePointGiver : JabJect
{
    bool m_pointGiven = false;

    private void OnCollisionEnter(Collision _Col)
    {
        if (_Col.collider.GetComponent<RoadWreckage>() && !m_pointGiven)
        {
            m_pointGiven = true;

            CreatePoint(10);
        }
    }

    private void CreatePoint(int _Score)
    {
    }
}
