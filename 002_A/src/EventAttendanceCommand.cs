/// <summary>
/// 출석이벤트 카운팅
/// </summary>
public class EventAttendanceCommand : Command
{
	public EventAttendanceCommand() : base() {
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		// The count is a byte, so it wraps past 255; by the rule above it restarts at 1 after a
		// missed day.
		byte nContinuousCount = _data.popByte();		//새로운 날짜에 로그인이 성공하면 카운트 증가, 하루건너 로그인하면 카운트는 1로 초기화
														//결과적으로 이번달 첫번째 로그인한 사람은 1이되는 형식.
														
		byte nNewDay = _data.popByte();				//음수면 안됨. 항상 양수,
		
		long endTime = _data.popLong();				//출석 이벤트 종료 시간 . (Unix Time)
		
		byte nMonth = _data.popByte();					//1 ~ 12월
		
		int bonus_group = _data.popInt();
		
		Logger.Instance.DE_LOG(ToString()+" nContinuousCount : "+nContinuousCount+" nNewDay : "+nNewDay +" month : "+nMonth);
		
		// Only a byte value of exactly 1 marks a new day; any other value, including 2, counts as
		// not new.
		Network.Instance.SetAttendanceCount( new EventAttendanceResult(nContinuousCount, nNewDay, endTime, nMonth, bonus_group), nNewDay==1 );
	}
	
	public class EventAttendanceResult
	{
		public byte attendCount;
		public bool isNewDay;
		public long endTime;
		public byte month;
		public int bonus_group;

		public EventAttendanceResult(byte attendCount, byte newDay, long endTime, byte month, int bonus_group) {
			this.attendCount = attendCount;

			isNewDay = newDay==1;
			this.endTime = endTime;
			this.month = month;
			this.bonus_group = bonus_group;
		}
	}
}
