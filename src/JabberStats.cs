using UnityEngine;

/// <summary>
/// The game's analytics log. There is no analytics service here, so each event is printed.
/// </summary>
public class JabberStats : JabSingleton<JabberStats>
{
	/// <summary>
	/// _Timed marks an event that measures a duration.
	/// </summary>
	public void LogEvent(string _Event, bool _Timed = false)
	{
		print("Event: " + _Event + (_Timed ? " (timed)" : ""));
	}
}
