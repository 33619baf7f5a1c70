/*
 * Keeps a cash counter pinned near the top-left of the screen. CashWadCam draws the wad through
 * its own camera and projects the wad's screen point through the game camera, so
 * CashWadPlaceHolder lines up with it in the game world. Bump enlarges the wad briefly and
 * refreshes the dollar text from Cash's total. Game reset and main menu both set the text back to
 * $0.
 */
using UnityEngine;

public class CashWadCam : JabSingleton<CashWadCam>
{
    public Transform CashWad;
    public tk2dTextMesh CashText;

    private void Start()
    {
        JabSingleton<GameManager>.Instance.OnGameReset += OnRestart;
        JabSingleton<GameManager>.Instance.OnMainMenu += OnRestart;

        // Screen point at 10% of the width and 85% of the height, 7 units in front of this camera.
        CashWad.position = camera.ScreenToWorldPoint(new Vector3(camera.GetScreenWidth() * 0.1f, camera.GetScreenHeight() * 0.85f, 7));

    }

    /// <summary>
    /// Set to 1 by Bump and pulled back toward 0 each frame; it drives the extra scale.
    /// </summary>
    float m_bumpTimer = 0;

    protected void Update() {
        // Extra scale is the timer times 2 per axis, e.g. a timer of 0.5 adds (1,1,1) to the
        // placeholder's scale.
        CashWad.localScale = JabSingleton<CashWadPlaceHolder>.Instance.LocalScale + JabMath.LinearInterpolate(Vector3.zero, Vector3.one * 2.0f, m_bumpTimer);

        Vector3 UIPos = camera.WorldToScreenPoint(CashWad.position);

        // Same screen point, projected through the game camera, so the placeholder sits where the
        // wad appears on screen.
        JabSingleton<CashWadPlaceHolder>.Instance.Position = GameCam.Instance.camera.ScreenToWorldPoint(UIPos);

        m_bumpTimer = JabMath.MoveTowards(m_bumpTimer, 0.0f, 5, 0.00001f);
    }

    private void OnRestart(JabJect j, System.Object o) {
        CashText.text = "$0";
        CashText.Commit();
    }

    public void Bump() {
        m_bumpTimer = 1.0f;
        CashText.text = "$" + JabSingleton<Cash>.Instance.TotalCashInGame;
        CashText.Commit();

    }

}

public class CashWadPlaceHolder : JabSingleton<CashWadPlaceHolder>
{
    protected void Update()
    {
        // Screen point at 10% of the width and 90% of the height, 9.5 units deep in the game
        // camera.
        Position = GameCam.Instance.camera.ScreenToWorldPoint(new Vector3(0.1f * GameCam.Instance.camera.GetScreenWidth(), 0.9f * GameCam.Instance.camera.GetScreenHeight(), 9.5f));
    }
}
