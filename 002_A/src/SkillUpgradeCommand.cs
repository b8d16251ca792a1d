/// <summary>
/// Handles the reply to a passive skill upgrade. On success it reads the skill index, remaining
/// skill points, sky spent and current sky, pushes the new state to Network and reports the spend
/// to Upsight. Each known failure code shows its GameDB text in a top-centre message box, and any
/// other code shows the network text with the raw result appended.
/// </summary>
public class SkillUpgradeCommand : Command {
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int res = _data.popInt ();
		
		if (res == (int)E_SERVER_RESULT.SUCC)
		{
			ushort passive_skill_idx = _data.popUShort();
			ushort remain_skill_point = _data.popUShort();
			int decrease_sky = _data.popInt();
			int currentsky = _data.popInt();
		  	// The stored balance comes from the server's currentsky; decrease_sky is never
		  	// subtracted and is only passed to Upsight.
		  	Network.Instance.SetSkillUpdate(passive_skill_idx, remain_skill_point, currentsky);	
			UpsightControl.UpsightUseSkyOnItemUpgrade(decrease_sky);
		}else	if (res == (int)E_SERVER_RESULT.SKILL_UPGRADE_FAIL_ENOUGH_CANDY)
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText((int)E_TEXT.skill_upgrade_skill_point),
			                                                          true, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}else	if (res == (int)E_SERVER_RESULT.SKILL_UPGRADE_FAIL_ENOUGH_MONEY)
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText((int)E_TEXT.skill_upgrade_gold),
			                                                          true, CommonGUIControl.MessageBox.TOP_CENTER, null);			                                                          			
		}else	if (res == (int)E_SERVER_RESULT.SKILL_UPGRADE_FAIL_ENOUGH_SKILL_POINT)
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText((int)E_TEXT.skill_upgrage_sky),
			                                                          true, CommonGUIControl.MessageBox.TOP_CENTER, null);					
		}else
		{
			// For any other code, e.g. result 7, the box shows the network_level_result text
			// followed by "7결과".
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText((int)E_TEXT.network_level_result) + res + "결과",
			                                                          true, CommonGUIControl.MessageBox.TOP_CENTER, null);
		
		}
		


	}
}
