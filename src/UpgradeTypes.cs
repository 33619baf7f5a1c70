/*
 * Holds the upgrade definitions set in the editor, hands them to GameSettings and builds the store
 * list from them. Start creates one UpgradeRoot per definition under PortionScrollAreaRoot and
 * fills in its costs, text, commodity flag and icon. It registers each button as a gamepad control
 * in Navigator's second column. Lookups by enum scan Upgrades in order and return the first match.
 */
using UnityEngine;
using System.Collections.Generic;


public class UpgradeTypes : JabSingleton<UpgradeTypes>
{
	public enum UpgradeEnum
	{
		ChargeVolume,
		ShotgunAimAndRadius,
		KickPowerUpgrade,
		ShotgunCocker,
		ChargeTanks
	}
	
	[System.Serializable]
	public class UpgradeNames
	{
		public UpgradeEnum UpgradeName;
		public string UpgradeDisplayName;
		public string Description;
		/// <summary>
		/// One cost per level, so the array length is the number of bars.
		/// </summary>
		public int[] Costs;
		public bool Commodity;
		public string UpgradeIcon;
	}
	
	public Transform PortionScrollAreaRoot;
	public UpgradeRoot UpgradeControl;
	public GamepadScreenNave Navigator;

	public UpgradeNames[] Upgrades;
	
	public int GetMaxBars( UpgradeTypes.UpgradeEnum _UpgradeName )
	{
		foreach( UpgradeTypes.UpgradeNames names in Upgrades )
		{
			if( names.UpgradeName == _UpgradeName )
			{
				return( names.Costs.Length );
			}
		}
		
		// -1 when no definition carries that enum.
		return( -1 );
	}
	
	public UpgradeNames GetUpgrade( UpgradeTypes.UpgradeEnum _UpgradeName )
	{
		foreach( UpgradeTypes.UpgradeNames names in Upgrades )
		{
			if( names.UpgradeName == _UpgradeName )
			{
				return( names );
			}
		}
		
		// null when no definition carries that enum.
		return( null );
	}
	
	void Update()
	{
		
	}
	
	protected void Start()
	{
		JabSingleton<GameSettings>.Instance.SetupUpgrades(Upgrades);
		
		int currentStoreIndex = 0;
		List<GamepadScreenNave.Column.Control> buttonControls = new List<GamepadScreenNave.Column.Control>();
		
		foreach( UpgradeTypes.UpgradeNames upgrade in Upgrades )
		{
			// Each root gets its own list built from the cost array.
			List<int> costs = new List<int>();
			foreach( int cost in upgrade.Costs )
			{
				costs.Add( cost );
			}
			
			UpgradeRoot upgradeRoot = ( Instantiate( UpgradeControl.gameObject ) as GameObject ).GetComponent<UpgradeRoot>();
			upgradeRoot.UpgradeName = upgrade.UpgradeName;
			upgradeRoot.Costs = costs;
			upgradeRoot.transform.parent = PortionScrollAreaRoot;
			// Entries stack 6 units apart, shifted down by half the BG child's height. Entry 0
			// sits at -(BG height / 2) and entry 2 at -(12 + BG height / 2).
			upgradeRoot.transform.localPosition = Vector3.zero - ( new Vector3( 0f, currentStoreIndex++ * 6 + upgradeRoot.transform.FindChild( "BG" ).renderer.bounds.size.y / 2f, 0f ) );
			upgradeRoot.Button.GetComponent<UpgradeButton>().SetCost();
			upgradeRoot.Description = upgrade.Description;
			upgradeRoot.Title = upgrade.UpgradeDisplayName;
			upgradeRoot.IsCommodity = upgrade.Commodity;
			upgradeRoot.IconSpriteName = upgrade.UpgradeIcon;
			
			GamepadScreenNave.Column.Control buttonControl = new GamepadScreenNave.Column.Control();
			buttonControl.UIElement = upgradeRoot.Button.GetComponent<tk2dSprite>();
			buttonControls.Add( buttonControl );
		}
		
		// Replaces the elements of column 1 in the same order as Upgrades.
		Navigator.Columns[1].Elements = buttonControls.ToArray();
		
		// Figure out how far to scroll
		PortionScrollAreaRoot.GetComponent<ScrollArea>().UpperOffset = 25;
	}
}
