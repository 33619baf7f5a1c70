/// <summary>
/// Objective identifiers. Saved as ints, so the order is fixed: 0, 1 and 2 are the first goals a
/// new player gets.
/// </summary>
public enum ObjectiveID
{
	SINGLEZOMBIEKILL,
	DOUBLEZOMBIEKILL,
	TRIPLEZOMBIEKILL,
	QUADZOMBIEKILL,
	HUNDREDMETERS,
	FIVEHUNDREDMETERS,
	ONEK,
	TWOTHOUSANDMETERS,
	BIKEKNOCKER,
	KILLRIVALWITHOUTKICK,
	DODGEGROUNDATTACK
}
