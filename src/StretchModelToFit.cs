/*
 * Holds inspector settings only: a source mesh, stretch toggles, an extra stretch factor and an
 * axis, with no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StretchModelToFit : JabJect {
    public GameObject OriginalMesh;
    public bool StretchToFit = false;
    public bool AutoStretchToFit = false;
    public float ExtraStretchPercent = 1.005f;
    public MegaAxis Axis = MegaAxis.Y;
}
