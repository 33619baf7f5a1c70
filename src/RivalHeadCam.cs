/*
 * Declares an empty class deriving from JabSingleton with itself as type argument.
 */
using UnityEngine;

public class RivalHeadCam : JabSingleton<RivalHeadCam>
{
}
