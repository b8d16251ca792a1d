/*
 * Fills a popup that compares a receiving partner's skills with what a skill transfer from a
 * sending partner would give, and reports the player's choice through a callback. Awake caches the
 * labels and builds four skill panels plus a sender icon, so it must run before SetData. SetData
 * hides every panel, fills them from the receiver's skill list and the game database, shifts the
 * rows that take part in the transfer, and rebuilds the 3D model. TouchStartTrans and TouchClose
 * call the stored callback with true or false, then hide the popup.
 */
using UnityEngine;

public class PartnerSkillTransUIControl : MonoBehaviour
{
    /// <summary>
    /// One skill row. It is a struct, but it is always changed through an array element, so the
    /// calls update the stored copy in place.
    /// </summary>
    struct PartnerSkillInfo
    {
        public Transform root;
        /// <summary>
        /// Position of the row captured at construction, used by SetTransState(false) to return the
        /// row to its layout spot.
        /// </summary>
        Vector3 rootLocalPos;
        public Transform rootBG;
        public UISprite iconSprite;
        public UILabel levelLabel;
        public UILabel nameLabel;
        public UILabel descLabel;

        public PartnerSkillInfo(Transform rootObj)
        {
            root = rootObj;
            rootLocalPos = rootObj.localPosition;

            rootBG = rootObj.FindChild("skillInfoRootBG/");
            iconSprite = rootBG.FindChild("partner_skill_icon_sprite").GetComponent<UISprite>();
            levelLabel = rootBG.FindChild("partner_skill_level_num_label").GetComponent<UILabel>();
            nameLabel = rootBG.FindChild("partner_skill_name_label").GetComponent<UILabel>();
            descLabel = rootBG.FindChild("partner_skill_desc_label").GetComponent<UILabel>();

            // The row starts hidden by moving its background off screen rather than disabling it;
            // SetInfo brings it back to the origin.
            rootBG.transform.localPosition = InGameUIControl.UI_HIDE_POS;
        }

        public void SetInfo(int level, string nameStr, string descStr)
        {
            rootBG.transform.localPosition = Vector3.zero;

            levelLabel.text = level.ToString();
            nameLabel.text = nameStr;
            descLabel.text = descStr;
        }

        /// <summary>
        /// When true, the row keeps its x but takes a fixed y with z set to 0; when false, it goes
        /// back to the saved position.
        /// </summary>
        public void SetTransState(bool bIsTrans)
        {
            if (bIsTrans)
                root.transform.localPosition = new Vector3(rootLocalPos.x, -184.6f, 0.0f);
            else
                root.transform.localPosition = rootLocalPos;
        }

        public void HideSkill()
        {
            rootBG.transform.localPosition = InGameUIControl.UI_HIDE_POS;
        }
    }

    /// <summary>
    /// Index 0 holds the current skill and index 1 holds its result after the transfer, in both
    /// arrays.
    /// </summary>
    PartnerSkillInfo[] receiverSkillInfos = null;
    PartnerSkillInfo[] senderSkillInfos = null;

    CommonUIPartnerIcon senderPartnerIcon = null;
    UILabel timeLeftLabel = null;
    UILabel pointLabel = null;
    Transform modelPos = null;

    GameObject partnerModel = null;

    CallbackHandler closeCallback = null;

    float receiverTransStateY = -14.6f;
    float receiverNoTransStateY = 164.2f;
    
    float senderTransStateY = 170f;

    void Awake()
    {
        Transform bg = transform.FindChild("bg_image");
        timeLeftLabel = bg.FindChild("time_left_label").GetComponent<UILabel>();
        pointLabel = bg.FindChild("pc_point_label").GetComponent<UILabel>();
        modelPos = bg.FindChild("modeling_pos");

        receiverSkillInfos = new PartnerSkillInfo[2];
        senderSkillInfos = new PartnerSkillInfo[2];

        receiverSkillInfos[0] = new PartnerSkillInfo(bg.FindChild("partner_resv_skillinfo_1/"));
        receiverSkillInfos[1] = new PartnerSkillInfo(bg.FindChild("partner_resv_skillinfo_2/"));

        senderSkillInfos[0] = new PartnerSkillInfo(bg.FindChild("partner_sndr_skillinfo_1/"));
        senderSkillInfos[1] = new PartnerSkillInfo(bg.FindChild("partner_sndr_skillinfo_2/"));

        // info text
        bg.FindChild("info_text_label").GetComponent<UILabel>().text = GameDB.Instance.GetText(14000000);
        bg.FindChild("time_text_left_label").GetComponent<UILabel>().text = GameDB.Instance.GetText(14000080);
        bg.FindChild("point_desc_label").GetComponent<UILabel>().text = GameDB.Instance.GetText(14000752);
        bg.FindChild("recv_text_label").GetComponent<UILabel>().text = GameDB.Instance.GetText(14000200);
        bg.FindChild("sender_text_info_label").GetComponent<UILabel>().text = GameDB.Instance.GetText(14000300);

        // sender partner icon
        GameObject newObj;
        // The icon prefab is cloned under its anchor, with scale and position reset so it sits at
        // the anchor exactly.
        newObj = GameObject.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject), true)) as GameObject;
        newObj.transform.parent = bg.FindChild("sender_partner_icon_pos");
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localPosition = Vector3.zero;

        senderPartnerIcon = newObj.GetComponent<CommonUIPartnerIcon>();
    }

    /// <summary>
    /// Returns false, and leaves the model from any earlier call in place, when the receiver has no
    /// skill list or neither skill category yields a transfer result.
    /// </summary>
    public bool SetData(Player receiverPartner, Player senderPartner)
    {
        // All four rows are hidden first, so rows filled by an earlier call do not stay visible
        // when a category is missing this time.
        receiverSkillInfos[0].HideSkill();
        receiverSkillInfos[1].HideSkill();

        senderSkillInfos[0].HideSkill();
        senderSkillInfos[1].HideSkill();
        
        senderPartnerIcon.Refresh(senderPartner);

        ushort[] receiverSkillList = null;

        receiverSkillList = receiverPartner.GetSkillList(false);

        // END works as "no result". A value stays END unless a skill of that category is found and
        // looked up.
        SkillTransResult result1 = SkillTransResult.END;
        SkillTransResult result2 = SkillTransResult.END;
        bool bHaveTransSkill = false;

        if (receiverSkillList == null)
        {
            return false;
        }

        // Active skills fill the receiver rows and passive skills fill the sender rows. If two
        // skills share a category, the later one overwrites the earlier.
        foreach (ushort eachSkillID in receiverSkillList)
        {
            GameDB.Skills skillInfo;
            if (GameDB.Instance.GetData(eachSkillID, out skillInfo))
            {
                if (skillInfo.Type2 == (int)PartnerCategory.Active)
                {
                    receiverSkillInfos[0].SetInfo(skillInfo.S_Level, GameDB.Instance.GetText(skillInfo.NameID), GameDB.Instance.GetText(skillInfo.DescID));

                    int nextSkillID;
                    result1 = receiverPartner.GetSkillTransResult((int)PartnerCategory.Active, senderPartner, out nextSkillID);
                    // At max level, both rows show the same skill. For example, level 5 of max 5
                    // shows 5 and 5. Level 3 of max 5 shows the skill named by nextSkillID in row
                    // 1, or hides row 1 when that ID is not in the database.
                    if (skillInfo.S_Level >= skillInfo.MaxLevel)
                    {
                        receiverSkillInfos[1].SetInfo(skillInfo.S_Level, GameDB.Instance.GetText(skillInfo.NameID), GameDB.Instance.GetText(skillInfo.DescID));
                    }
                    else
                    {
                        GameDB.Skills nextSkillInfo;
                        if (GameDB.Instance.GetData(nextSkillID, out nextSkillInfo))
                        {
                            receiverSkillInfos[1].SetInfo(nextSkillInfo.S_Level, GameDB.Instance.GetText(nextSkillInfo.NameID), GameDB.Instance.GetText(nextSkillInfo.DescID));
                        }
                        else
                        {
                            receiverSkillInfos[1].HideSkill();
                        }
                    }
                }
                else if (skillInfo.Type2 == (int)PartnerCategory.Passive)
                {
                    // Records that the receiver has a passive skill, which later picks which rows
                    // move.
                    bHaveTransSkill = true;

                    senderSkillInfos[0].SetInfo(skillInfo.S_Level, GameDB.Instance.GetText(skillInfo.NameID), GameDB.Instance.GetText(skillInfo.DescID));

                    int nextSkillID;
                    // The result is stored even when the skill is already at max level, so a maxed
                    // skill can still count as transferable.
                    result2 = receiverPartner.GetSkillTransResult((int)PartnerCategory.Passive, senderPartner, out nextSkillID);
                    if (skillInfo.S_Level >= skillInfo.MaxLevel)
                    {
                        senderSkillInfos[1].SetInfo(skillInfo.S_Level, GameDB.Instance.GetText(skillInfo.NameID), GameDB.Instance.GetText(skillInfo.DescID));
                    }
                    else
                    {
                        GameDB.Skills nextSkillInfo;
                        if (GameDB.Instance.GetData(nextSkillID, out nextSkillInfo))
                        {
                            senderSkillInfos[1].SetInfo(nextSkillInfo.S_Level, GameDB.Instance.GetText(nextSkillInfo.NameID), GameDB.Instance.GetText(nextSkillInfo.DescID));
                        }
                        else
                        {
                            senderSkillInfos[1].HideSkill();
                        }
                    }
                }
            }
        }

        // 남은 시간
        timeLeftLabel.text = PartnerUIControl.GetRemainTimeFormatString(senderPartner.GetSkillTransTimeInSecond(), string.Empty).ToString();
        GameDB.PC_Status statusInfo;
        bool bValidStatusInfo = GameDB.Instance.GetData(receiverPartner.byClass, out statusInfo, false);

        // 포인트
        pointLabel.text = Definitions.GetPriceText(Currency.PEB, statusInfo.Trans_Price_PEB);

        // 해당 스킬의 스킬변환 결과가 모두 없을 때
        if (result1 == SkillTransResult.END && result2 == SkillTransResult.END)
        {
            return false;
        }

        // Only one of three layouts applies. Both results set moves all four rows. No passive
        // skill means result1 alone is set, so only the receiver rows move. Otherwise only the
        // sender rows move, whichever of the two results is the set one.
        if (result1 != SkillTransResult.END && result2 != SkillTransResult.END)
        {
            // 스킬변환 둘다 되면
            receiverSkillInfos[0].SetTransState(true);
            receiverSkillInfos[1].SetTransState(true);

            senderSkillInfos[0].SetTransState(true);
            senderSkillInfos[1].SetTransState(true);
        }
        // 패시브 없는 파트너일 경우
        else if (false == bHaveTransSkill)
        {
            // 액티브스킬만 스킬변환
            receiverSkillInfos[0].SetTransState(true);
            receiverSkillInfos[1].SetTransState(true);
        }
        else
        {
            senderSkillInfos[0].SetTransState(true);
            senderSkillInfos[1].SetTransState(true);
        }

        // The earlier model is destroyed before a new one is made, so repeated calls do not stack
        // models under modelPos.
        if (null != partnerModel)
        {
            GameObject.Destroy(partnerModel);
        }

        partnerModel = MainManager.GenerateCharacter(CONSTANTS.PREFAB_UI_LOBBY_CHARACTER, receiverPartner);
        // The model is parented to the anchor and its local transform is reset, so it sits at the
        // anchor whatever the prefab's defaults are.
        partnerModel.transform.parent = modelPos;
        partnerModel.transform.localPosition = Vector3.zero;
        partnerModel.transform.localRotation = Quaternion.identity;
        partnerModel.transform.localScale = Vector3.one;

        return true;
    }

    public void SetClosedCallback(CallbackHandler closedCallback)
    {
        closeCallback = closedCallback;
    }

    /// <summary>
    /// Reports true to mean the transfer should start. The callback runs before the popup is
    /// hidden.
    /// </summary>
    public void TouchStartTrans(GameObject sender)
    {
        if (null != closeCallback)
        {
            closeCallback.Callback(true);
        }

        CloseUI();
    }

    /// <summary>
    /// Reports false to mean the popup was dismissed without a transfer.
    /// </summary>
    public void TouchClose(GameObject sender)
    {
        if (null != closeCallback)
        {
            closeCallback.Callback(false);
        }

        CloseUI();
    }

    /// <summary>
    /// Returns true only if this call hid the popup, and false if it was already inactive.
    /// </summary>
    public bool CloseUI()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return true;
        }
        return false;
    }
}
