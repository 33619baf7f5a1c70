/*
 * Spins this object to a random yaw from 0 to 180 degrees, moves its mesh down by a random amount
 * from the -1 to -3 range, then activates the child hierarchy.
 */
using UnityEngine;

public class BikerHanging : JabJect
{
    protected void Start()
    {
        transform.Rotate(Vector3.up, JabMath.RandomFloatInRange(0, 180));
        Transform Mesh = transform.GetChild(0).GetChild(0);
        Mesh.localPosition = Vector3.up * JabMath.RandomFloatInRange(-1f, -3f);

        transform.GetChild(0).gameObject.SetActiveRecursively(true);
    }

}
