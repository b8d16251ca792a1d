using StringBuilder = EVDANO.Renrelia.Util.StringBuilder;

/// <summary>
/// Request payload for charging coins. Fields are public and are not validated here; the length
/// limits in the field comments are not enforced on this side.
/// </summary>
public class RENRELIAChargeCoinData {
    // 요청 데이터
    public string chnl;         // NV : 네이버,  GG : 구글,    GS : 갤럭시, KT :  KT, SK : SK  ,GL : KG모빌리언스,SN :  SNK스마트커뮤니케이션 ,MM : 멀티캠퍼스 
    public long memberNo;       // 회원번호
    public string pgId;         // 상점에서 만든 코인 충전 아이템 ID. (최대 32 글자)
    public string coinType;     // 코인 종류. (최대 32 글자)
    public int payAmt;          // 설치시,... 등 값으로 새로 발행되는 코인의 양. (정수)
    public string location;     // 코인이 발행되는 위치. (최대 2048 글자)
    public string title;        // 코인 상세이력에 출력될 내용. (최대 1024 글자)
    public string memo;         // 코인 상세이력에 출력될 설명. (최대 1024 글자)
    public string mgrId;        // 관리자 아이디. (최대 32 글자)
    public string svcInf;       // 별도로 기록할 내용. (최대 1024 글자)
    /// <summary>
    /// Only the values listed here are documented; with COIN_TYPE_PGID, a repeat request with the
    /// same coinType and pgId is treated as a duplicate.
    /// </summary>
    public string chkDup;       // NONE : 중복체크를 하지 않음 / COIN_TYPE_PGID : coinType + pgId 동일한 경우 중복 처리.
    public string reserved;     // 예약 항목.

    public RENRELIAChargeCoinData ()
    {
    }

    /// <summary>
    /// The Add order defines the field layout the receiver parses, so fields must not be reordered,
    /// added or removed on one side only. String fields left unset are null.
    /// </summary>
    public string GetFormatedString ()
    {
        string requestParams = string.Empty;

        StringBuilder.AddStringValue (ref requestParams, chnl);
        StringBuilder.AddLongValue (ref requestParams, memberNo);
        StringBuilder.AddStringValue (ref requestParams, pgId);
        StringBuilder.AddStringValue (ref requestParams, coinType);
        StringBuilder.AddIntValue (ref requestParams, payAmt);
        StringBuilder.AddStringValue (ref requestParams, location);
        StringBuilder.AddStringValue (ref requestParams, title);
        StringBuilder.AddStringValue (ref requestParams, memo);
        StringBuilder.AddStringValue (ref requestParams, mgrId);
        StringBuilder.AddStringValue (ref requestParams, svcInf);
        StringBuilder.AddStringValue (ref requestParams, chkDup);
        StringBuilder.AddStringValue (ref requestParams, reserved);

        return requestParams;
    }

    /// <summary>
    /// Human-readable form for logging only; it is not parsed and is not the request format.
    /// </summary>
    public override string ToString ()
    {
        string output = string.Empty;

        output += "Channel : " + chnl + " , ";
        output += "MemberNo : " + memberNo + " , ";
        output += "PgId : " + pgId + " , ";
        output += "CoinType : " + coinType + " , ";
        output += "PayAmount : " + payAmt + " , ";
        output += "Location : " + location + " , ";
        output += "Title : " + title + " , ";
        output += "Memo : " + memo + " , ";
        output += "ManagerId : " + mgrId + " , ";
        output += "ServiceInfo : " + svcInf + " , ";
        output += "CheckDup : " + chkDup + " , ";
        output += "Reserved : " + reserved;

        return output;
    }
}
