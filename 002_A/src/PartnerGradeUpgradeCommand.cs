/*
 * Handles the reply to a partner grade upgrade by charging the currency that matches the upgrade
 * type, rebuilding the partner with PartnerRefreshListCommand.ReadPacket and replacing the stored
 * partner. The response callback fires exactly once at the end: with the new class on success,
 * otherwise with the error value.
 */
using UnityEngine;

public class PartnerGradeUpgradeCommand : Command
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Response(_data.popInt(), _data);
	}

	public override void Response(int result, ZPacketOut _data)
	{
		// This value stays in place and reaches the callback whenever the result is a failure.
		int packetResult = (int)PROTOCOL.CO_ERROR;

		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;

		case ResultCode.NONE:
			{
				byte upgradeType		= _data.popByte();
				
				int itemNum				= _data.popInt();
				
				int myUserPeb			= _data.popInt();
				int myUserCash			= _data.popInt();

				// Only the currency that matches the upgrade type is updated. Any other type
				// updates neither, although all four fields have already been popped.
				if ((MenuPartnerGradeupPopupUI.UpgradeType)upgradeType == MenuPartnerGradeupPopupUI.UpgradeType.AD) {
					Network.Instance.SetPlayerCash(myUserCash, true, false);
					UpsightControl.TrackCashGradeupMaterialItemPurchase(itemNum);
				}
				else if ((MenuPartnerGradeupPopupUI.UpgradeType)upgradeType == MenuPartnerGradeupPopupUI.UpgradeType.PEB) {
					Network.Instance.SetPlayerPEB(myUserPeb, true);
					UpsightControl.TrackPebGradeupMaterialItemPurchase(itemNum);
				}

				Player newPlayerInfo 	= new Player();
				// The partner block follows the currency fields, so this pop has to stay after
				// them.
				long uuiddb				= _data.popLong();

				PartnerRefreshListCommand.ReadPacket(_data, newPlayerInfo, uuiddb);

				AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + "UUIDDB " + uuiddb
															  + ", FormerClass " + newPlayerInfo.byClass
															  + ", UpgradeType " + upgradeType
															  + ", myUserPeb " + myUserPeb);
				
				packetResult = newPlayerInfo.byClass;

				Network.Instance.ReplacePlayerPartner(newPlayerInfo, ReleaseFlag.RELEASE_FLAG_GRADEUP_SUCCESS);								
			}
			break;
			
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " Error " + result);
			
			Network.ShowNetworkErrorMessage(result);
			break;
		}
		
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, packetResult);
	}
}
