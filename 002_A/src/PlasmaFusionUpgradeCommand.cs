/*
 * Handles the server reply to a plasma fusion upgrade. The pending upgrade state is reset first,
 * whatever the outcome. A success code, plain or doctor-evolution, is followed by the spent
 * amount, a value later passed to SetPlayerPEB, a kind byte, an id and experience, plus a new id
 * only on the evolution code. The kind decides which player data is updated and whether a cooldown
 * follows in the packet. On failure the packet still carries that PEB value, which is applied
 * before the error message is shown.
 */
using UnityEngine;

public class PlasmaFusionUpgradeCommand : Command {

	public struct PlasmaFusionUpgradeResult
	{
		public int result;
		public int usedPEB;
		public bool isDoctor;
		public int doctorID;
		public int exp;

		public int newDoctorID;
		
		public long cooltime;
		
		public PlasmaFusionUpgradeResult(int result, int usedPEB, byte type, short id, int exp, short new_id, long cooltime)
		{
			this.result = result;
			this.usedPEB = usedPEB;
			this.isDoctor = (type == GameDB.RESULT_TYPE.DOCTOR) ? true : false;
			this.doctorID = (int)id;
			this.exp = exp;
			this.cooltime = cooltime;			
			this.newDoctorID = new_id;
		}
	}
	
	public PlasmaFusionUpgradeCommand() : base ()
	{
	}
	
	public override void Request(ZPacketOut _data) {
		_data.StartPacket(false);
		Network.Instance.ResetUpgradeFusion();

		int result = _data.popInt ();
		if (result ==
			(int)Command.NET_ERROR.SUCCESS||
			result ==
			(int)Command.NET_ERROR.EFFUSION_DOCTOR_SUCCESS)
		{
			int usedPEB = _data.popInt ();
			int source_register_id = _data.popInt (); 
			byte kind = _data.popByte ();
			short doctor_id = _data.popShort ();
			int exp = _data.popInt ();

			// new_id defaults to doctor_id, so callers see the same id unless the evolution code
			// supplied a new one.
			short new_id = doctor_id;
			if (result ==
				(int)Command.NET_ERROR.EFFUSION_DOCTOR_SUCCESS)
			{
				new_id = _data.popShort ();
			} 

			// The Sasabi branch reads no cooldown from the packet, so its result carries this
			// default.
			long cooltime = (long)GameDB.GAMECONFIGID.FUSION_DEFAULT_COOLTIME;

			if (kind == GameDB.RESULT_TYPE.SASABI)
			{

				AbstractSingleton<Logger>.Instance.DE_LOG("Sasabi Result Overclocking Plasma["+doctor_id+"->"+new_id
						                                 +"] / exp_gain_count["+exp+"] / source_register_id["+source_register_id+"]");


				
				Network.Instance.UpdatePlayerFusionData(new_id, exp);


				UpsightControl.AddCountSasabiFusion((int)new_id, Network.Instance.GetMyInfo().lastStage);
			}
			else
			{

				cooltime = _data.popLong ();

				// A server cooldown below the default is raised to it; for example, a received 0
				// becomes FUSION_DEFAULT_COOLTIME, so the cooldown never drops under that floor.
				if (cooltime < (long)GameDB.GAMECONFIGID.FUSION_DEFAULT_COOLTIME)
				{
					cooltime = GameDB.GAMECONFIGID.FUSION_DEFAULT_COOLTIME;
				}

				AbstractSingleton<Logger>.Instance.DE_LOG("Doctor Result Overclocking Doctor["+doctor_id+"->"+new_id
						                                 +"] / exp_gain_count["+exp+"] / source_register_id["+source_register_id+"]  / cooltime["+cooltime+"]");

				Network.Instance.UpdatePlayerDoctorData(doctor_id, exp, new_id, cooltime);


				if (result ==
					(int)Command.NET_ERROR.EFFUSION_DOCTOR_SUCCESS)
				{
					// Doctor table data for the new id supplies the position and level reported to
					// the analytics counter.
					GameDB.Plasma_Doctor pDocData;
					bool bDoctor = 
						AbstractSingleton<GameDB>.Instance.GetData(new_id, out pDocData);
				
					UpsightControl.AddCountDoctorFusion(pDocData.Position, pDocData.D_Level
					                                    , Network.Instance.GetMyInfo().lastStage);
				}
			}

			Network.Instance.SetPlayerPEB(source_register_id);
			
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new PlasmaFusionUpgradeResult(result, usedPEB, kind, doctor_id, exp, new_id, cooltime));

			UpsightControl.RemainFusionMaterialCount(usedPEB, Network.Instance.GetMyInfo().lastStage);
		}
		else
		{

			// The error reply carries the PEB value right after the code, so it must be popped
			// before anything else.
			int source_register_id = _data.popInt (); 
			Network.Instance.SetPlayerPEB(source_register_id);

			AbstractSingleton<Logger>.Instance.DE_LOG(_data.Protocol+"ERROR=> "+result);
			
			int messageIndex = GameDB.GAMEBDID.STRTBL_NET_UNDEFINED_ERROR;
			
			if (result ==
				(int)Command.NET_ERROR.INSUFFICIENT_PLASMA_ENERGY)
			{
				messageIndex = GameDB.GAMEBDID.STRTBL_NET_INSUFFICIENT_PLASMA_ENERGY;
			}
			if (result ==
				(int)Command.NET_ERROR.INSUFFICIENT_DOCTOR_POINT)
			{
				messageIndex = GameDB.GAMEBDID.STRTBL_NET_INSUFFICIENT_DOCTOR_POINT;
			}

			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(
																AbstractSingleton<GameDB>.Instance.GetText(messageIndex)+
																"\n"+"ERROR=> "+
																result+"\n"+
																"(PLASMA FUSION UPDATE)",
																false,
																CommonGUIControl.MessageBox.TOP_CENTER);
		}

	}

	// The experience that the upgrade screen's test result carries (none while a cooldown remains).
	public const int COOLDOWN_REMAIN = 0;
}
