using UnityEngine;

/// <summary>
/// One reachable instance per type, registered when it awakes. Deactivating the object keeps it
/// reachable; destroying it makes Instance read as null and IsAlive false. Nothing is created on
/// demand: the scene must hold the object, active when the scene starts so that Awake runs.
/// </summary>
public class JabSingleton<T> : JabJect where T : JabJect
{
	static T m_instance;

	public static T Instance
	{
		get { return m_instance; }
	}

	/// <summary>
	/// True only while an instance has awoken and is not destroyed.
	/// </summary>
	public static bool IsAlive
	{
		get { return (JabJect)m_instance != null; }
	}

	/// <summary>
	/// The latest instance to awake wins, e.g. each new rival replaces the last one.
	/// </summary>
	protected virtual void Awake()
	{
		m_instance = this as T;
	}
}
