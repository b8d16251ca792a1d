/// <summary>
/// Pops only the result code from a login reply and does nothing else with it.
/// </summary>
public class PlayerLoginCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        _data.StartPacket (true);
        int result = _data.popInt();
    }
}
