/*
 * Base for tutorial panels. Start pauses game time and marks the pause as a tutorial, and
 * OnDestroy undoes both, so any path that destroys the object resumes the game. The default Update
 * closes the panel on Escape.
 */
using UnityEngine;

public class TutorialBit : JabJect {

    protected virtual void Start()
    {
        JabSingleton<PauseCam>.Instance.PauseIsTutorial = true;
        JabTime.Instance.IsPaused = true;
    }
	// Update is called once per frame
    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnDestroy()
    {
        // Skipped during teardown when either singleton is already gone.
        if (JabSingleton<JabTime>.IsAlive && JabSingleton<PauseCam>.IsAlive)
        {
            JabTime.Instance.IsPaused = false;
            JabSingleton<PauseCam>.Instance.PauseIsTutorial = false;
        }
    }
}
