using UnityEngine;

/// <summary>
/// The coupon popup of the settings screen (CONSTANTS.PREFAB_COUPON_UI): the player types a coupon, OK
/// sends it to the server, and the reply or Close hides the popup again.
/// </summary>
public class CouponUIControl : MonoBehaviour
{
	private UIInput couponInput;
	private UILabel resultLabel;

	void Awake()
	{
		couponInput = transform.FindChild("BG/Input").GetComponent<UIInput>();
		resultLabel = transform.FindChild("BG/Result").GetComponent<UILabel>();
	}

	void OnEnable()
	{
		couponInput.value = string.Empty;
		resultLabel.text = string.Empty;
	}

	public void TouchOK(GameObject sender)
	{
		// An empty coupon is not sent.
		if (string.IsNullOrEmpty(couponInput.value))
			return;

		Network.Instance.SendCouponRegister(couponInput.value, new CallbackHandler(gameObject, "CouponRegisterCallback"));
	}

	public void CouponRegisterCallback(object data)
	{
		CouponRegisterCommand.CouponRegisterResult result = (CouponRegisterCommand.CouponRegisterResult)data;

		// A failure keeps the popup open with the input, so the player can correct the coupon; the
		// network layer has already shown the error.
		if (result.result == 0)
			TouchClose(null);
		else
			resultLabel.text = result.result.ToString();
	}

	public void TouchClose(GameObject sender)
	{
		gameObject.SetActive(false);
	}
}
