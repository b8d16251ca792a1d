/// <summary>
/// The lab station a doctor works at (GameDB.Plasma_Doctor.Position), each with its own screen
/// (PlasmaFusionUIControl): produce, item upgrade, smelt, promotion (exalt) and analysis (gacha).
/// </summary>
public enum DoctorPosition
{
	NONE = 0,
	PRODUCE = 1,
	PROMOTION = 2,
	SMELT = 3,
	EXALT = 4,
	GACHA = 5,
}
