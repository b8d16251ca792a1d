/// <summary>
/// The player numbers (NUID) of the intro stage's scene characters: the guards, the five prisoners
/// and Jack, in the order the scene places them.
/// </summary>
public enum NPCID
{
	Guard = 1,
	Prisoner1,
	Prisoner2,
	Prisoner3,
	Prisoner4,
	Prisoner5,
	Jack,
	Guard2,
}

/// <summary>
/// The enemy kinds of the intro stage's enemy table (the player starts as the henchman).
/// </summary>
public enum EnemyID
{
	Henchmen = 0,
}
