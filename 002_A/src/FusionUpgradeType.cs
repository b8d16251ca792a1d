/// <summary>
/// What a plasma injection upgrades: the fusion itself or a doctor (PlasmaUpgradeUIControl).
/// </summary>
public enum FusionUpgradeType
{
	FUSION = 0,
	DOCTOR = 1,
}
