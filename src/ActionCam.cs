using UnityEngine;

/// <summary>
/// Base of the cameras that frame a moment of action (BikerFocusCamera, FocusRivalCam). Each
/// subclass places itself; GameCam eases onto one when it becomes GameCam.TargetCamera.
/// </summary>
public class ActionCam : JabJect
{
}
