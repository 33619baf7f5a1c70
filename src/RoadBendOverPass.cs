/*
 * Runs in edit mode too. Every Update forces the first spline of the MegaShape to exactly five
 * knots and rebuilds them as a loop climbing 8 units per turn (falling when Upwards is false).
 * With _Mod 30 and Upwards true, the knots sit at (0,0,0), (0,0,30), (30,8,90), (60,16,30) and
 * (0,16,0), ending 16 units directly above the start.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class RoadBendOverPass : JabJect
{
    public bool Upwards = true;

    protected void Update()
    {
        float _Mod = 30;
        MegaShape _Shape = GetComponent<MegaShape>();

        List<MegaKnot> _Knots = _Shape.splines[0].knots;

        // Pads with zero knots or trims from the front until exactly five remain; every remaining
        // knot is then overwritten, so earlier edits to the spline do not survive.
        while (_Knots.Count < 5)
            _Shape.splines[0].AddKnot(Vector3.zero, Vector3.zero, Vector3.zero);

        while (_Knots.Count > 5)
            _Knots.RemoveAt(0);

        MegaKnot k = _Knots[0];
        k.p = Vector3.zero;
        k.invec = k.p;
        k.outvec = k.p;

        k = _Knots[1];
        k.p = Vector3.forward * _Mod;
        k.invec = k.p + (Vector3.forward * -_Mod);
        k.outvec = k.p + (Vector3.forward * _Mod);

        Vector3 _YMod = Vector3.up * 8;

        if (!Upwards)
        {
            _YMod *= -1;
        }

        //Do the initial knots of the sections
        MegaKnot _PrevKnot = _Knots[1];

        k = _Knots[2];
        // The first climbing knot is 60 forward and 30 right of knot 1, raised by _YMod.
        k.p = _PrevKnot.p + (Vector3.forward * _Mod) + (Vector3.forward * _Mod) + (Vector3.right * _Mod) + _YMod;
        k.invec = k.p + (Vector3.right * -_Mod) + (Vector3.up * -5);
        k.outvec = k.p + (Vector3.right * _Mod) + (Vector3.up * 5);

        _PrevKnot = _Knots[2];

        k = _Knots[3];
        k.p = _PrevKnot.p + (Vector3.right * _Mod) + (Vector3.forward * -_Mod) + (Vector3.forward * -_Mod) + _YMod;
        k.invec = k.p + (Vector3.right * _Mod) + (Vector3.forward * _Mod);
        k.outvec = k.p + (Vector3.right * -_Mod) + (Vector3.forward * -_Mod);

        _PrevKnot = _Knots[3];

        k = _Knots[4];
        // The last knot adds no _YMod, so the end sits at the height of knot 3, 16 units above or
        // below the start.
        k.p = _PrevKnot.p + (Vector3.right * -_Mod) + (Vector3.right * -_Mod) + (Vector3.forward * -_Mod);
        k.invec = k.p + (Vector3.right * _Mod);
        k.outvec = k.p + (Vector3.right * -_Mod);
    }
}
