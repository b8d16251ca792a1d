/*
 * Fills the popup's four labels with localized text when it wakes, putting the account name into
 * the description, or a fixed name when no account info is available. All three touch handlers end
 * in ClosePopup. Only the yes handler first sets a preference flag and moves to the review-writing
 * page. Closing either hands off to the callback given through SetClosedCallback or destroys the
 * popup.
 */
using UnityEngine;

public class AppReviewPopup : MonoBehaviour 
{
private CallbackHandler _closedCallback;

	private void Awake() 
	{
		this.transform.FindChild("ui_review_title").GetComponent <UILabel>().text = GameDB.GetLocalizedString("appreviewpopup_header");

		var accInfo = Network.Instance.GetMyInfo();
		var userId = accInfo != null ? accInfo.accountname : "HADES";
		this.transform.FindChild("ui_review_description").GetComponent <UILabel>().text = string.Format(GameDB.GetLocalizedString("appreviewpopup_description"), userId);

		this.transform.FindChild("ui_review_yes").GetComponent<UILabel>().text = GameDB.GetLocalizedString("appreviewpopup_yes");
		this.transform.FindChild("ui_review_no").GetComponent<UILabel>().text = GameDB.GetLocalizedString("appreviewpopup_no");
	}

	public void SetClosedCallback(CallbackHandler closedCallback)
	{
		_closedCallback = closedCallback;
	}

	public void TouchClose(GameObject sender)
	{
		Logger.Instance.DE_LOG("TouchClose");
		ClosePopup();
	}

	public void TouchNo(GameObject sender)
	{
		Logger.Instance.DE_LOG("TouchNo");
		ClosePopup();
	}

	public void TouchYes(GameObject sender)
	{
		Preference.SetShowAppReviewPopup(true);

		Logger.Instance.DE_LOG("TouchYes");

		MainManager.Instance.MoveToWriteAppReivewPage();

		ClosePopup();
	}

	private void ClosePopup()
	{
		// With a callback set, the popup does not destroy itself; the callback gets false and
		// decides what happens to it.
		if(_closedCallback != null)
		{
			_closedCallback.Callback(false);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public bool IsShown()
	{
		return this.gameObject.activeSelf;
	}
}
