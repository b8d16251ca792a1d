/// <summary>
/// Starts reading a response packet and pops its leading integer result code.
/// </summary>
public class AccountInfoChangeCommand : Command {
    public AccountInfoChangeCommand() {
    }

    public override void Request(ZPacketOut _data) {
        _data.StartPacket(true);
        var result = _data.popInt();
    }
}
