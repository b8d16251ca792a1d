using System;

/// <summary>
/// Friend entry; fields below the block comment are refreshed by the server.
/// </summary>
public class CommonFriend
{
	public long		uuid;						// 캐릭터 uuid
	public string	name;						// 이름
	public int		level;						// 레벨
	public byte		classid;					// 계열

/* 이하 대상 kakao ID를 알때 서버에서 직접 갱신하는 값 */
	public DateTime	lastlogindate;				// 최종 로그인 일시
	public long		lastlogintime;				// 최종 로그인 시간
	public long		lastsendtime;				// 최종 발송시간
	public long		lastpromotetime;			// 최종 홍보시간
	public int		promotevalue;				// 홍보된 수치
	public string   accountnickname;			// 계정 닉네임
	public string   userid;						// 친구 ID
	public DateTime	promotetime;				// 홍보받은 날짜

	public CommonFriend()
	{
	}

	public override string ToString()
	{
		return "uuid["+uuid+"] name["+name+"] level["+level+"] classid["+classid+"] lastlogintime["+lastlogintime+"] lastsendtime["+lastsendtime+"] promotevalue["+promotevalue;
	}

	/// <summary>
	/// The friend's app id is stored as the numeric account nickname.
	/// </summary>
	public long GetFriendAppId()
	{
		long rtn = 0;
		// TryParse writes 0 on failure, so the -1 return is what signals a non-numeric nickname.
		if (Int64.TryParse(accountnickname, out rtn))
			return rtn;

		return -1;
	}

	/// <summary>
	/// A friend-list entry as the server sends it.
	/// </summary>
	public CommonFriend(long uuid, string name, int level, byte classid, long lastlogintime, long lastsendtime, long lastpromotetime, int promotevalue, string accountnickname)
		: this(uuid, name, level, classid, lastlogintime, promotevalue, accountnickname)
	{
		this.lastsendtime = lastsendtime;
		this.lastpromotetime = lastpromotetime;
	}

	/// <summary>
	/// A requested, recommended or found player, which has no send or promote times.
	/// </summary>
	public CommonFriend(long uuid, string name, int level, byte classid, long lastlogintime, int promotevalue, string accountnickname)
	{
		this.uuid = uuid;
		this.name = name;
		this.level = level;
		this.classid = classid;
		this.lastlogintime = lastlogintime;
		this.promotevalue = promotevalue;
		this.accountnickname = accountnickname;
	}
}
