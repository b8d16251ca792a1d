/// <summary>
/// Text ids of the lab hub (PlasmaFusionUIControl).
/// </summary>
public enum TEXT
{
	PLASMA_FUSION_GUI_UPGRADE_BUTTON = 205001,
	PLASMA_DOCTOR_UPGRADE_CAN_UPGRADE = 205002,
	PLASMA_DOCTOR_UPGRADE_SMELT_STOP_INFO = 205003,
}
