/// <summary>
/// Names of the partner gacha screen's timed steps (PartnerGachaUIControl): the cards flip a
/// moment after they come in.
/// </summary>
public static class TextForSfx
{
	public const string SFX_UPDATEGAUGE = "SetFlipForInvoke";
}
