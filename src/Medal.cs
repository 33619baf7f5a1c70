/*
 * Places a medal in a three-column grid from its index, 12 units apart; index 4 lands at X 0 and Y
 * about -6.38.
 */
using UnityEngine;
using Color3Runtime;



public class Medal : JabJect 
{
	const string MedalSaveName = "MedalGained";
	
	public void SetNumber( int _Num)
	{
		PosX =  _Num % 3 * 12 - 12;
		PosY =  _Num / 3 * -12 + 5.619833f;
	}
}
