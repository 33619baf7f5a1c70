using UnityEngine;

/// <summary>
/// Screen size as a camera sees it: the camera's own pixel width and height.
/// </summary>
public static class CameraExtensions
{
	public static float GetScreenWidth(this Camera _Cam)
	{
		return _Cam.pixelWidth;
	}

	public static float GetScreenHeight(this Camera _Cam)
	{
		return _Cam.pixelHeight;
	}
}
