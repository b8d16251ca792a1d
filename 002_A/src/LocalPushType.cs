/// <summary>
/// Values are set explicitly and start at 1; no push type maps to 0.
/// </summary>
public enum LocalPushType : int
{
	MAX_TICKET                  =   1,                //티켓이 최대로 차오를때.
	ONE_HOUR_AFTER_LOGOUT       =   2,                //1시간 지났을때.
	ONE_DAY_AFTER_LOGOUT        =   3,                //1일 지났을떄.
	THREE_DAYS_AFTER_LOGOUT     =   4,                //3일지났을때
	DAILY_LOGIN_GIFT            =   5,                //일일 출석 보상 초기화 
    ETERNAL_BATTLE_REWARD       =   6                 //무한 대전 랭킹 보상 확인하기(동일 일)
}
