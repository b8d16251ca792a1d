/// <summary>
/// 패킷 커맨드 베이스. 모든 패킷 커맨드는 이 클래스를 상속받고 있다.
/// Command.
/// </summary>
public class Command
{
    public Command()
    {
    }
    
    /// <summary>
    /// Base does nothing; each subclass decodes its own reply from _data.
    /// </summary>
    public virtual void Request(ZPacketOut _data)
    {
    }

    /// <summary>
    /// The reply's protocol, handed on by CommandManager when the command is registered.
    /// </summary>
    protected PROTOCOL protocol;

    // Decoders that keep their body here are called from their own Request.
    public virtual void Received(ZPacketOut _data)
    {
    }

    public virtual void Response(int result, ZPacketOut _data)
    {
    }

    public virtual void Response(ZPacketOut _data)
    {
    }

    public void SetProtocol(PROTOCOL protocol)
    {
        this.protocol = protocol;
    }

    // Reply codes of the friend, mail and plasma decoders.
    public const int SUCCESS = NetworkResult.SUCCESS;
    public const int RESULT_OK = NetworkResult.SUCCESS;
    public const int ERROR_1 = 100;
    public const int ERROR_1_1 = 101;
    public const int ERROR_1_2 = 102;
    public const int ERROR_1_3 = 103;
    public const int ERROR_1_4 = 104;
    public const int ERROR_1_5 = 105;
    public const int ERROR_1_6 = 106;
    public const int ERROR_2 = 200;
    public const int FRIEND_REQUESTED = 300;
    public const int FRIEND_MINE = 301;
    public const int InvalidResult = 0;

    // List terminators and empty markers.
    public const long NONE = 0;
    public const long InvalidMailUUID = 0;
    public const byte INVALID_INVENSLOT = 255;
    public const byte InvalidSlotNumber = 255;
    public const short ShortInvalidValue = -1;
    public const long LongInvalidValue = -1;
    public const int PART_FIRST = 0;
    public const int PART_LAST = CommonItem.MAX_PARTS - 1;
    public const byte PART_INACTIVE = 255;

    public enum NET_ERROR
    {
        SUCCESS = NetworkResult.SUCCESS,
        EFFUSION_DOCTOR_SUCCESS = 2,
        INSUFFICIENT_BLANK_SPACE = 3,
        INSUFFICIENT_DOCTOR_POINT = 4,
        INSUFFICIENT_PLASMA_ENERGY = 5,
        TARGET_FULL_POINT = 6,
    }

    // Reply codes of the plasma make and smelt decoders: a material (numbered after the NEED_ codes),
    // gem or gold short.
    public const int RESULT_ERROR_ITEM_NOT_ENOUGH = NetworkResult.NEED_LEVEL + 1;
    public const int RESULT_ERROR_NOT_ENOUGH_CASH = NetworkResult.NEED_GEM;
    public const int RESULT_ERROR_NOT_ENOUGH_MONEY = NetworkResult.NEED_GOLD;
}
