using UnityEngine;

/// <summary>
/// Marks the player's root object; props measure their distance to the player against its
/// Position. It needs nothing beyond the singleton registration and JabJect's shortcuts.
/// </summary>
public class PlayerRoot : JabSingleton<PlayerRoot>
{
}
