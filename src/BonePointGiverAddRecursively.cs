/*
 * Declares a JabJect component whose protected Start method has an empty body.
 */
using UnityEngine;

public class BonePointGiverAddRecursively : JabJect
{
    protected void Start()
    {
    }
}
