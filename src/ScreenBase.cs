/*
 * Shared base for screens, adding only a public FadeIn flag to JabJect.
 */
using UnityEngine;

public class ScreenBase : JabJect {
    public bool FadeIn;
}
