using UnityEngine;

public class BikerFocusCamera : ActionCam
{
	// Update is called once per frame
	protected void Update () {
		// Copies the game camera's position and facing every frame.
		Position = JabSingleton<GameCam>.Instance.Position;
        Forward = JabSingleton<GameCam>.Instance.Forward;
	}
}
