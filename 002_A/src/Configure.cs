/// <summary>
/// Game settings: the produce screen's newer layout (a bordered list instead of the scroll
/// list), and the waits before a cleared stage moves on to its next room.
/// </summary>
public class Configure
{
	public const bool IS_NEW_PRODUCE_UI = false;

	public static readonly Configure Instance = new Configure();

	public float StageClearAutoGoNextRoomTime = 3.0f;
	public float FinalStageClearAutoGoNextRoomTime = 5.0f;
}
