using UnityEngine;

/// <summary>
/// Keeps the weapon the player picked up last.
/// </summary>
public class WeaponManager : JabSingleton<WeaponManager>
{
	ItemCrate.GoodyType m_weapon;

	/// <summary>
	/// Selects _Goody when it is a weapon (shotgun, mace, baseball bat) and says whether it was one.
	/// </summary>
	public bool SelectedWeapon(ItemCrate.GoodyType _Goody)
	{
		if (_Goody == ItemCrate.GoodyType.Invincibility)
		{
			return false;
		}
		m_weapon = _Goody;
		return true;
	}
}
