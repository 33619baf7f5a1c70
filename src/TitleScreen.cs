/*
 * Fades the title screen's child sprites and text meshes. While the game is in the Loading state
 * it raises their alpha toward 1 and turns them on. After that it lowers their alpha toward 0 and
 * turns each one off once it reaches zero. Start must fill both arrays before Update runs, and
 * both branches judge the whole group by the first sprite.
 */
using UnityEngine;

public class TitleScreen : ScreenBase {
	
    tk2dTextMesh[] m_childMeshes;
    tk2dSprite[] m_childSprites;

	// Update is called once per frame
	protected void Update () {

        // The fade-out runs only while the first sprite is still active, so it stops once that
        // sprite is turned off. RemoveObject can change which sprite is first.
        if (GameManager.Instance.State != GameManager.GameState.Menu && m_childSprites[0].gameObject.activeSelf == true)
        {
            foreach (tk2dSprite s in m_childSprites)
            {
                Color c = s.color;
                // The step passed is eight times the game frame time, so the fade follows game
                // time.
                c.a = JabMath.MoveTowardsTimeDelta(c.a, 0, JabTime.Instance.TimeGameDeltaTime * 8, .01f);
                s.color = c;
                if (c.a == 0)
                {
                    s.gameObject.SetActive(false);
                }
            }

            foreach (tk2dTextMesh s in m_childMeshes)
            {
                Color c = s.color;
                c.a = JabMath.MoveTowardsTimeDelta(c.a, 0, JabTime.Instance.TimeGameDeltaTime * 8, .01f);
                s.color = c;
                // 2D Toolkit text meshes need Commit before a color change shows.
                s.Commit();
                if (c.a == 0)
                {
                    s.gameObject.SetActive(false);
                }
            }
        }
        else if (GameManager.Instance.State == GameManager.GameState.Menu)
        {
            // Exact comparison: the fade-in stops only once the first sprite's alpha is exactly 1.
            if (m_childSprites[0].color.a != 1)
            {
                foreach (tk2dSprite s in m_childSprites)
                {
                    Color c = s.color;
                    c.a = JabMath.MoveTowardsTimeDelta(c.a, 1, JabTime.Instance.TimeGameDeltaTime * 8, .01f);
                    s.color = c;
                    // A sprite is turned back on as soon as its alpha rises above zero, so it
                    // shows during the fade-in.
                    if (c.a > 0)
                    {
                        s.gameObject.SetActive(true);
                    }
                }

                foreach (tk2dTextMesh s in m_childMeshes)
                {
                    Color c = s.color;
                    c.a = JabMath.MoveTowardsTimeDelta(c.a, 1, JabTime.Instance.TimeGameDeltaTime * 8, .01f);
                    s.color = c;
                    s.Commit();
                    if (c.a > 0)
                    {
                        s.gameObject.SetActive(true);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Rebuilds m_childSprites without the given sprite and keeps the order. Every match is
    /// dropped, and a sprite that is not in the array leaves the array unchanged.
    /// </summary>
    public void RemoveObject(tk2dSprite _Sprite)
    {
        System.Collections.Generic.List<tk2dSprite> ToSet = new System.Collections.Generic.List<tk2dSprite>();
        for (int i = 0; i < m_childSprites.Length; i++)
        {
            if (m_childSprites[i] != _Sprite)
            {
                ToSet.Add(m_childSprites[i]);
            }
        }

        m_childSprites = new tk2dSprite[ToSet.Count];
        for (int i = 0; i < ToSet.Count; ++i)
        {
            m_childSprites[i] = ToSet[i];
        }
    }

    protected void Start()
    {
        // Collected once, so children added later are not faded.
        m_childSprites = GetComponentsInChildren<tk2dSprite>();
        m_childMeshes = GetComponentsInChildren<tk2dTextMesh>();
    }
}
