/*
 * Inspector button: ticking Generate regenerates the RandomPath on this object at the next Update,
 * in edit or play mode, and then clears itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomPathLevelGenerate : JabJect {
    public bool Generate = false;

	// Update is called once per frame
	protected void Update () {
        if (Generate)
        {
            GetComponent<RandomPath>().Randomize();
            Generate = false;
        }
	}
}
