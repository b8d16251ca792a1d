using UnityEngine;
using System.Collections.Generic;

public class MailBoxScrollManager : MonoBehaviour
{
		private ItemScrollManager itemScrollManager;
    private Vector3 cameraPos;
    private List<CommonMail> mailList = new List<CommonMail>();

    public MailBoxScrollManager()
    {}

		private void Awake()
		{
				itemScrollManager = GetComponent<ItemScrollManager>();
		}

    public void AddMail(CommonMail mail)
    {
				mailList.Add(mail);
    }

    public void Clear()
    {
        mailList.Clear();
        SetTotalItemNum(mailList.Count, mailList.Count != 0);
    }

		public void ScrollMangerReady()
		{
        SetTotalItemNum(mailList.Count, mailList.Count != 0);
		}

    public void SetTotalItemNum(int num = -1, bool isRefresh = true)
    {
        itemScrollManager.SetTotalItem(num == -1 ? mailList.Count : Mathf.Min(num, mailList.Count), isRefresh);
        RestoreCameraPos();
    }

		public void SetData(ItemScrollManager.ITEM_DATA itemData)
		{
				if (null != itemData.item)
				{
						var scrollItem = itemData.item.GetComponent<MailBoxScrollItem>();
						scrollItem.SetData(mailList[itemData.index],this);
						if (itemData.index >= mailList.Count - 3)
								AbstractGlobalInstance<MailBoxUIControl>.GetGlobalInstance().UpdateMailList();
				}
		}

    public void StorePos(bool zero = false)
    {
        if(zero)
            cameraPos = Vector3.zero;
        else
            cameraPos = itemScrollManager.viewportCamera.transform.localPosition;
    }

    public void RestoreCameraPos()
    {
        if (!cameraPos.Equals(Vector3.zero))
            itemScrollManager.viewportCamera.transform.localPosition = cameraPos;
    }

    public void TouchGetButton(CommonMail mail)
    {
        StorePos(true);
        AbstractGlobalInstance<MailBoxUIControl>.GetGlobalInstance().TouchGetButton(mail);
    }

}
