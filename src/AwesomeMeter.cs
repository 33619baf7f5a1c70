/*
 * Keeps one awesomeness score, starting at 1. Game events raise or lower it through AwesomeUp, and
 * Update resets it to 1 whenever the game state is not InGame.
 */
using UnityEngine;

public class AwesomeMeter : JabSingleton<AwesomeMeter>
{
    DialInstrument m_instrument;
    float m_awesomeness = 1;

    protected void Start()
    {
        m_instrument = GetComponent<DialInstrument>();
    }

    public enum AwesomeThings
    {
        RivalTakenDown,
        ZombieBombed,
        NewsPaperTrashed,
        ZombieHit,
    }

    /// <summary>
    /// Each event adds a fixed step. From 0.9, RivalTakenDown gives 1.1, which is then clamped to
    /// 1. ZombieHit subtracts 0.05, and no lower bound is applied.
    /// </summary>
    public void AwesomeUp(AwesomeThings _Thing)
    {
        switch (_Thing)
        {
            case AwesomeThings.RivalTakenDown:
                {
                    m_awesomeness += 0.2f;
                    break;
                }
            case AwesomeThings.ZombieBombed:
                {
                    m_awesomeness += 0.1f;
                    break;
                }
            case AwesomeThings.NewsPaperTrashed:
                {
                    m_awesomeness += 0.0025f;
                    break;
                }
            case AwesomeThings.ZombieHit:
                {
                    m_awesomeness -= 0.05f;
                    break;
                }
        }

        if (m_awesomeness > 1)
        {
            m_awesomeness = 1;
        }
    }

    protected void Update()
    {
        // Because this reset runs every frame outside InGame, each new run starts at full
        // awesomeness.
        if (GameManager.Instance.State != GameManager.GameState.InGame)
        {
            m_awesomeness = 1;
        }
    }
}
