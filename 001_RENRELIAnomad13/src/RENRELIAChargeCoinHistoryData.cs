using StringBuilder = EVDANO.Renrelia.Util.StringBuilder;

/// <summary>
/// Request payload for listing charge history, one page at a time, for the date range given by stDt
/// and edDt.
/// </summary>
public class RENRELIAChargeCoinHistoryData {
    // 요청 데이터
    public string chnl;         // NV    : 네이버     GG    : 구글      GS    :  갤럭시  KT    : KT  SK    :  SK     GL    : KG모빌리언스 SN    :  SNK스마트커뮤니케이션  MM : 멀티캠퍼스 
    public long memberNo;       // 회원번호
    public string coinType;     // 코인 종류 (최대 32 글자)
    /// <summary>
    /// Sent as a plain string, and the format is not checked here; for example, "20240101" fits the
    /// yyyyMMdd pattern.
    /// </summary>
    public string stDt;         // yyyyMMdd 날짜 형식 이력 시작일
    public string edDt;         // yyyyMMdd 날짜 형식 이력 종료일
    /// <summary>
    /// An int that is never set stays 0; the value is sent as-is, with no range check here.
    /// </summary>
    public int pageNo;           // 페이지 번호 (정수)
    public int pageSize;         // 조회할 페이지 사이즈 (정수)
    public string excludePgIds;  // 제외할 상품 ID 목록.
    public string reserved;     // 예약 항목.

    public RENRELIAChargeCoinHistoryData () 
    {
    }

    /// <summary>
    /// The serialization order chnl, memberNo, coinType, stDt, edDt, pageNo, pageSize,
    /// excludePgIds, reserved must match what the receiver expects.
    /// </summary>
    public string GetFormatedString ()
    {
        string requestParams = string.Empty;

        StringBuilder.AddStringValue (ref requestParams, chnl);
        StringBuilder.AddLongValue (ref requestParams, memberNo);
        StringBuilder.AddStringValue (ref requestParams, coinType);
        StringBuilder.AddStringValue (ref requestParams, stDt);
        StringBuilder.AddStringValue (ref requestParams, edDt);
        StringBuilder.AddIntValue (ref requestParams, pageNo);
        StringBuilder.AddIntValue (ref requestParams, pageSize);
        StringBuilder.AddStringValue (ref requestParams, excludePgIds);
        StringBuilder.AddStringValue (ref requestParams, reserved);

        return requestParams;
    }

    public override string ToString ()
    {
        string output = string.Empty;

        output += "Channel : " + chnl + " , ";
        output += "MemberNo : " + memberNo + " , ";
        output += "CoinType : " + coinType + " , ";
        output += "StartDate : " + stDt + " , ";
        output += "EndDate : " + edDt + " , ";
        output += "PageNo : " + pageNo + " , ";
        output += "PageSize : " + pageSize + " , ";
        output += "ExcludePgIds : " + excludePgIds + " , ";
        output += "Reserved : " + reserved;

        return output;
    }
}
