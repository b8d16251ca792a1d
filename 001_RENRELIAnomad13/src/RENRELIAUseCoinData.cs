using StringBuilder = EVDANO.Renrelia.Util.StringBuilder;

/// <summary>
/// Request payload for spending coins; same conventions as RENRELIAChargeCoinData, but with cpId and
/// itemId instead of pgId and useAmt instead of payAmt.
/// </summary>
public class RENRELIAUseCoinData {
    // 요청 데이터
    public string chnl;         // NV : 네이버,  GG : 구글,    GS : 갤럭시, KT :  KT, SK : SK  ,GL : KG모빌리언스,SN :  SNK스마트커뮤니케이션 ,MM : 멀티캠퍼스 
    public long memberNo;       // 회원번호
    public string coinType;     // 사용 할 코인 종류 (최대 32 글자)
    public string cpId;         // 사용할 아이템 ID. (최대 32 글자)
    public string itemId;       // 개발사에서 만든 코인 사용 아이템 ID (최대 32 글자)
    public int useAmt;          // 사용 할 코인의 양. (정수)
    public string location;      // 사용지. (최대 2048 글자)
    public string title;        // 사용제목. (최대 1024 글자)
    public string memo;         // 사용설명. (최대 1024 글자)
    public string mgrId;        // 관리자 아이디. (최대 32 글자)
    public string svcInf;       // 별도로 기록할 내용. (최대 1024 글자)
    /// <summary>
    /// With COIN_TYPE_ITEMID, duplicates are keyed on coinType plus itemId, not on cpId.
    /// </summary>
    public string chkDup;       // NONE : 중복체크를 하지 않음 / COIN_TYPE_ITEMID : coinType + itemId 동일한 경우 중복 처리.
    public string reserved;

    public RENRELIAUseCoinData () 
    {
    }

    /// <summary>
    /// The Add order is the request layout: chnl, memberNo, coinType, cpId, itemId, useAmt, then
    /// the text fields. It differs from the charge request, where pgId comes before coinType, so
    /// the two must not be copied across.
    /// </summary>
    public string GetFormatedString () 
    {
        string requestParams = string.Empty;

        StringBuilder.AddStringValue (ref requestParams, chnl);
        StringBuilder.AddLongValue (ref requestParams, memberNo);
        StringBuilder.AddStringValue (ref requestParams, coinType);
        StringBuilder.AddStringValue (ref requestParams, cpId);
        StringBuilder.AddStringValue (ref requestParams, itemId);
        StringBuilder.AddIntValue (ref requestParams, useAmt);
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
    /// Logging output only; it plays no part in the request.
    /// </summary>
    public override string ToString ()
    {
        string output = string.Empty;

        output += "Channel : " + chnl + " , ";
        output += "MemberNo : " + memberNo + " , ";
        output += "CoinType : " + coinType + " , ";
        output += "CpId : " + cpId + " , ";
        output += "ItemId : " + itemId + " , ";
        output += "UseAmount : " + useAmt + " , ";
        output += "Location : " + location + " , ";
        output += "Title : " + title + ", ";
        output += "Memo : " + memo + " , ";
        output += "ManagerId : " + mgrId + " , ";
        output += "ServiceInfo : " + svcInf + " , ";
        output += "CheckDup : " + chkDup + " , ";
        output += "Reserved : " + reserved;

        return output;
    }
}
