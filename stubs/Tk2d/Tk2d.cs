// Stands in for the 2D Toolkit plugin's sprite and text renderers (tk2dBaseSprite, tk2dSprite, tk2dTextMesh).
// State only: nothing is drawn. Global namespace, as in the plugin.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	public int spriteId;
	// The names of the sprites this sprite can show (its collection), filled by the host; the index is the id.
	public string[] spriteNames = new string[0];
	// The id of the named sprite in this sprite's own list, -1 when it has none of that name.
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white, color2 = Color.white;
	// Rebuilds the text mesh in the plugin; here the fields above are all there is.
	public void Commit() {}
}
