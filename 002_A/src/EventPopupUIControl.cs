/*
 * Shows one event in a popup and counts down the time it has left. Awake finds the banner, labels,
 * link row and "do not show again" tick under fixed child paths and fills in the localized texts.
 * That means Awake must run before SetEvent or SetShowAgain. SetEvent loads this event's saved
 * preference and turns the end time into seconds left on the server-adjusted clock. It then fills
 * the texts and banner, hides the link row when there is no URL, and restarts the countdown
 * coroutine. Closing saves the tick state under the event number, then either calls the close
 * callback or deactivates the popup.
 */
using UnityEngine;
using System.Collections;

public class EventPopupUIControl : MonoBehaviour 
{
	const string SHOW_REMAIN_TIME = "ShowRemainTime";
	
	UITexture bannerTexture;
	UILabel titleLabel;
	UILabel contentsLabel;
	UILabel remainTimeLabel;
	long endDate;
	int eventNo;
	string openUrl;
	Transform showAgainCheckBox;
	bool isShowAgain;
	Transform goToLinkLayout;
	CallbackHandler closeCallbackHandler = null;
	
	public EventPopupUIControl() : base()
	{
		isShowAgain = true;
	}
	
	void Awake()
	{
		bannerTexture = transform.FindChild("Texture_Banner").GetComponent<UITexture>();
		titleLabel = transform.FindChild("Label_Title").GetComponent<UILabel>();
		contentsLabel = transform.FindChild("Label_Contents").GetComponent<UILabel>();
		remainTimeLabel = transform.FindChild("Label_RemainTime").GetComponent<UILabel>();
		goToLinkLayout = transform.FindChild("GoToLinkLayout");
		
		UILabel goToLinkingLabel = goToLinkLayout.FindChild("Label_GotoLink").GetComponent<UILabel>();
		goToLinkingLabel.text = GameDB.GetLocalizedString("S_PARTNER_GOTOLINK");
		UISprite checkboxBgLine = goToLinkLayout.FindChild("Sprite_CheckboxBgLine").GetComponent<UISprite>();
		checkboxBgLine.width = (int)goToLinkingLabel.printedSize.x + 70;
		
		//# 보여주지 않음 체크
		showAgainCheckBox = transform.FindChild("CheckLayout/Sprite_Check");
		
		UILabel checkText = transform.FindChild("CheckLayout/Label_CheckText").GetComponent<UILabel>();
		checkText.text = GameDB.GetLocalizedString("S_EVENT_HIDE_REMINE");
	}
	
	/// <summary>
	/// Sets the close callback.
	/// </summary>
	/// <param name="closeCallback">Close callback.</param>
	public void SetCloseCallback(CallbackHandler closeCallback)
	{
		closeCallbackHandler = closeCallback;
	}
	
	/// <summary>
	/// Sets the event.
	/// </summary>
	/// <param name="eventNo">Event number.</param>
	/// <param name="title">Title.</param>
	/// <param name="contents">Contents.</param>
	/// <param name="endDate">End date.</param>
	/// <param name="bannerImage">Banner image.</param>
	/// <param name="url">URL.</param>
	public void SetEvent(int eventNo, string title, string contents, long endDate, string bannerImage, string url)
	{
		// The tick shows the choice saved earlier for this event number.
		isShowAgain = Preference.CanShowEventPopup (eventNo);
		SetShowAgain();
		
		this.eventNo = eventNo;
		
		this.endDate = 0;
		
		Player myInfo = Network.Instance.GetMyInfo();
		// Current time in milliseconds on the server clock, made from local epoch milliseconds
		// plus the stored server offset.
		long timeDifference = Definitions.ElapsedMillisecondsFromEpochToNow() + myInfo.offsetservertime;
		// Converts milliseconds left into whole seconds, truncating: an end 90,061,500 ms ahead
		// gives 90061. An end already passed gives zero or less, so the countdown loop never runs.
		this.endDate = (endDate - timeDifference) / 1000;
		titleLabel.text = title;
		contentsLabel.text = contents;
		openUrl = url;
		
		if (string.IsNullOrEmpty(bannerImage) == false)
		{
			string itemPath = Definitions.PATH_EVENT_BANNER + bannerImage;
			bannerTexture.mainTexture = AbstractSingleton<ResourceManager>.Instance.Load(itemPath, typeof(Texture)) as Texture;
		}
		
		if (null != goToLinkLayout)
		{
			// An empty or null URL moves the link row to the hide position; otherwise it goes to a
			// fixed spot.
			goToLinkLayout.transform.localPosition = string.IsNullOrEmpty(url) ? InGameUIControl.UI_HIDE_POS 
				: goToLinkLayout.transform.localPosition = new Vector3(-85.0f, -359.0f, 0.0f);
		}
		
		// Stopping by name first ends the countdown from an earlier SetEvent, so only one
		// coroutine decrements endDate.
		StopCoroutine(SHOW_REMAIN_TIME);
		StartCoroutine(SHOW_REMAIN_TIME);
	}
	
	/// <summary>
	/// 남은 시간 표시
	/// </summary>
	private IEnumerator ShowRemainTime()
	{
		//## 남은 시간 표시
		while (endDate > 0)
		{
			string dayString = string.Empty;
			// endDate / 86400 is already integer division on a long, so 90061 seconds gives day 1.
			int day = Mathf.FloorToInt((float)(endDate / 86400));
			string time = string.Empty;
			if (day > 0)
			{
				time = string.Format(GameDB.GetLocalizedString("S_HOWLONGSINCE_KEEPTIME_DAY"), day) + " ";
			}
			
			string leftTime = PartnerUIControl.GetRemainTimeFormatString((int)endDate - day * 24 * 60 * 60);
			this.remainTimeLabel.text = time + leftTime;
			
			// One second is taken off per yield of WaitForSeconds(1); the loop ends when endDate
			// reaches zero.
			endDate -= 1;
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// URL 이동
	/// </summary>
	public void TouchMoveURLButton()
	{
		AbstractSingleton<MainManager>.Instance.GoToLinkFromEvent(eventNo, openUrl);
	}
	
	/// <summary>
	/// 팝업 닫기
	/// </summary>
	public void TouchClose()
	{
		//# 팝업 보지 않음 여부 저장
		Preference.SetShowEventPopup(eventNo, isShowAgain);
		
		// With a callback set, closing is left to the callback, which gets true; without one, the
		// popup just deactivates itself.
		if (null != closeCallbackHandler)
		{
			closeCallbackHandler.Callback(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 팝업 닫기
	/// </summary>
	public void TouchDimLayer()
	{
		TouchClose();
	}
	
	/// <summary>
	/// 보여주지 않음 버튼
	/// </summary>
	public void TouchShowAgainCheckBox()
	{
		isShowAgain = (isShowAgain == false);
		SetShowAgain();
	}
	
	/// <summary>
	/// 보여주지 않음 설정
	/// </summary>
	public void SetShowAgain()
	{
		// The tick mark is visible only when isShowAgain is false, that is, when "do not show
		// again" is chosen.
		showAgainCheckBox.transform.localPosition = isShowAgain ? InGameUIControl.UI_HIDE_POS : Vector3.zero;
	}
	
	public bool IsShown()
	{
		// activeInHierarchy is also false while any parent is inactive.
		return gameObject.activeInHierarchy;
	}
}
