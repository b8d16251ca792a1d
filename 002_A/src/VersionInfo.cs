/// <summary>
/// Version and store details returned to the client before login.
/// </summary>
public class VersionInfo
{
	public string osType;						// OS 종류
	public string patchversion;					// 운영체제 패치 버전
	public string appversion;					// 운영체제 앱 버전
	public string url;							// 스토어 다운로드 URL
	public string notice;						// 서버상태 메세지
	public string upsightAppID;					// Upsight 앱 ID
	/// <summary>
	/// Coupon entry is allowed only when this is 1.
	/// </summary>
	public byte couponActive;					// 쿠폰 등록 가능 여부(1이 가능)

	public VersionInfo()
	{
	}

	public override string ToString()
	{
		// Output has no closing bracket after couponActive.
		return "osTpye[" + osType + "] patchversion[" + patchversion + "] appversion[" + appversion + "] url["+url+"] notice["+notice+"] upsightAppID["+upsightAppID+"] couponActive["+couponActive;
	}
}
