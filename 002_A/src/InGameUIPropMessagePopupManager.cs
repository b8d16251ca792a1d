/*
 * Keeps a small pool of prop message popups under this object and shows them in turn. Awake loads
 * the prefab once and builds the pool, parked at the hidden UI position; Init must run after that
 * to configure each popup. ShowPropPopup calls ScaleDown on the popup shown last, advances a
 * shared index to the next slot and shows that popup with a hide callback. The callback ends in
 * PropPopupHiddenCallback, which parks the given popup off-screen again.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameUIPropMessagePopupManager : MonoBehaviour 
{
	/******************************************************************************
	 * PUBLIC & PRIVATE VARIABLES AND METHODS
	 *****************************************************************************/
	private const int PROP_POPUP_COUNT = 2;

	private GameObject m_objPropMessagePrefab = null;

	private CallbackHandler m_TapPopupCloseBtnCallback;
	private List<GameObject> m_listPropPopup = new List<GameObject>();
	/// <summary>
	/// Slot of the popup shown last; -1 means none has been shown yet, so the first show skips
	/// ScaleDown and lands on slot 0.
	/// </summary>
	private int m_MessageIndex = -1;

	/******************************************************************************
	 * UNITY METHODS
	 *****************************************************************************/
	private void Awake()
	{
		string strPropMessagePath = CONSTANTS.PREFAB_PROP_MESSAGE_POPUP;
		m_objPropMessagePrefab = ResourceManager.Instance.Load(strPropMessagePath, typeof(GameObject), false, null) as GameObject;

		// Names PropPopupHiddenCallback by string, so keep this string and that method name in
		// step if either is renamed.
		m_TapPopupCloseBtnCallback = new CallbackHandler(this.gameObject, "PropPopupHiddenCallback");

		// create prop message popup
		for(int i = 0; i < PROP_POPUP_COUNT; i++)
		{
			GameObject newPropPopup = Instantiate(m_objPropMessagePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			newPropPopup.transform.parent = this.transform;
			newPropPopup.transform.localScale = Vector3.one;
			// Popups start parked at the hidden position rather than deactivated.
			newPropPopup.transform.position = InGameUIControl.UI_HIDE_POS;

			m_listPropPopup.Add(newPropPopup);
		}
	}

	/******************************************************************************
	 * OTHER METHODS
	 *****************************************************************************/
	public void Init()
	{
		for(int i = 0; i < m_listPropPopup.Count; i++)
		{
			// Slot 0 is set up as the interactive popup with the jack icon, and every other slot
			// as a coin popup.
			if(i == 0)
				m_listPropPopup[i].GetComponent<InGameUIPropMessagePopup>().InitPropPopup(InGameUIControl.PROP_TYPE.INTERACTIVE, string.Empty, CONSTANTS.ICON_JACK, true);
			else
				m_listPropPopup[i].GetComponent<InGameUIPropMessagePopup>().InitPropPopup(InGameUIControl.PROP_TYPE.COIN, string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Shows the prop popup.
	/// </summary>
	/// <param name="propType">Prop type.</param>
	/// <param name="message">Message.</param>
	/// <param name="itemIconName">Item icon name.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="showJack">Show jack.</param>
	/// <param name="labelHeight">Label height.</param>
	public void ShowPropPopup(InGameUIControl.PROP_TYPE propType, string message = "", string itemIconName = "", float x = 0, float y = 370, float duration = 0.2f, bool showJack = false, int labelHeight = 50)	
	{
		if(0 <= m_MessageIndex)
		{
			if(m_MessageIndex < m_listPropPopup.Count)
				m_listPropPopup[m_MessageIndex].GetComponent<InGameUIPropMessagePopup>().ScaleDown();
		}

		// Round-robin step: with two popups the index runs -1, 0, 1, 0, 1 across successive calls.
		m_MessageIndex += 1;
		if(m_MessageIndex >= m_listPropPopup.Count)
			m_MessageIndex = 0;

		GameObject propMessage = m_listPropPopup[m_MessageIndex];
		// Resets scale and local position, since the reused popup may have been scaled down or
		// parked at the hidden position.
		propMessage.transform.localScale = Vector3.one;
		propMessage.transform.localPosition = Vector3.zero;

		propMessage.GetComponent<InGameUIPropMessagePopup>().ShowPropPopup(propType, message, m_TapPopupCloseBtnCallback, x, y, duration, itemIconName, showJack, labelHeight);
	}

	/// <summary>
	/// Props the popup hidden callback.
	/// </summary>
	/// <param name="propMessage">Prop message.</param>
	public void PropPopupHiddenCallback(GameObject propMessage = null)
	{
		// A null argument is ignored, so a call relying on the default value does nothing.
		if (null == propMessage)
			return;

		propMessage.transform.position = InGameUIControl.UI_HIDE_POS;
	}
}
