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
}
