using UnityEngine;

public class SetConnecterToPlayer : JabJect
{
    /// <summary>
    /// Set in Awake as well, so that the connector exists before other Start methods read it.
    /// </summary>
    protected void Awake()
    {
        //Otherwise the path might not be loaded in 
        GetComponent<PathOrbiter>().Connecter = JabSingleton<Player>.Instance.Orbit.Connecter;
    }

    protected void Start()
    {
        GetComponent<PathOrbiter>().Connecter = JabSingleton<Player>.Instance.Orbit.Connecter;
    }
}
