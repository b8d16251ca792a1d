/// <summary>
/// Handles the reply to an unlimited-dungeon check. It resets this protocol's retry, then on
/// SUCCESS pops the last stage, stores it in Network.Instance.lastDungeonStage and passes it to
/// DungeonNext. Otherwise it shows the error, blocking touch only during the tutorial, and restores
/// the tutorial.
/// </summary>
public class DungeonUnlimitedCheckCommand : Command
{
	public DungeonUnlimitedCheckCommand()
	{}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Network.Instance.ResetRetryPacket(PROTOCOL.DungeonUnlimitedCheckCommand);
		
		//	parse packet datas
		int result = 	_data.popInt();
		
		// 성공
		if( result == SUCCESS )
		{
			short lastStage = _data.popShort();
			AbstractSingleton<Logger>.Instance.DE_LOG(" Result Dungeon Unlimited Check last stage " + lastStage);

			Network.Instance.lastDungeonStage = lastStage;
			Network.Instance.DungeonNext( lastStage );
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR(" wrong answer = " + result);

			bool blocktouch = MainManager.Instance.IsTutorial();
			bool bBlock = Network.ShowNetworkErrorMessage(result,  blocktouch);

			if (MainManager.Instance.IsTutorial())
			{
				MainManager.Instance.RestoreTutorial(true, true);
			}
		}
	}
}
