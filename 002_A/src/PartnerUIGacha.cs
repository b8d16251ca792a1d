/*
 * Runs the partner summon screen. StartPartnerGacha gathers the icon and grade background of each
 * partner in a gacha group, then a coroutine cycles through them until SetResult supplies the
 * summoned player. The coroutine then shows that partner's icon, class and grade, plays a success
 * effect and asks the network layer to refresh partners. A failed group lookup or a null result
 * shows a network error and closes the screen through CloseGacha, which also stops the animation
 * and removes the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  @brief 파트너 소환 UI 클래스
/// 
///  @par Comments
///       파트너 UI를 관리한다.
/// </summary>
public class PartnerUIGacha : MonoBehaviour
{
	#region const implementation
	private const float TIME_SWAP_PARTNER_ICON = 1.0f;
	#endregion const implementation

	#region variables
	private UISprite m_ResultIcon;
	private UISprite m_ResultIconBG;
	private GameObject m_ResultGrid;
	private UILabel m_DestroyFailLabel;

	private Player m_ResultPlayer;
	private GameObject m_SuccessEffect;
	private List<string> m_IconList = new List<string>();
	private List<string> m_IconBGList = new List<string>();

	#endregion variables

	#region MonoBehaviour
	void Awake()
	{
		// Widgets are found by child name, so renaming these children in the prefab breaks the
		// lookups; the result grid starts hidden and the result label empty.
		m_ResultIcon = this.transform.FindChild("partner_Result_img").GetComponent<UISprite>();
		m_ResultIconBG = this.transform.FindChild("Img_BG").GetComponent<UISprite>();
		m_ResultGrid = this.transform.FindChild("Grid-EqipStatus").gameObject;
		m_DestroyFailLabel = this.transform.FindChild("Label_Gacha_Destroy").GetComponent< UILabel >();
		
		m_ResultGrid.SetActive(false);
		m_DestroyFailLabel.text = string.Empty;
		this.transform.FindChild("NoticeLabel").GetComponent<UILabel>().text = GameDB.GetLocalizedString("TEXT_50_NOTICE_GACHA");
	}
	#endregion MonoBehaviour
	
	#region functions
	public void StartPartnerGacha(int gachaGroupID = 11)
	{
		// Dropping the previous result keeps the new animation running until a fresh SetResult
		// call arrives.
		m_ResultPlayer = null;
		m_ResultGrid.SetActive(false);
		m_DestroyFailLabel.text = string.Empty;

        m_IconList.Clear();
        m_IconBGList.Clear();

        // 아이콘 표시 목록
        List<GameDB.Gacha_Box> results;
        if (AbstractSingleton<GameDB>.Instance.GetData(gachaGroupID, out results))        
        {
            foreach (var box in results)
            {
                GameDB.PC_Status data;
                // Entries with no PC_Status row are skipped for both lists, so icon and background
                // stay paired at the same index.
                if (AbstractSingleton<GameDB>.Instance.GetData(box.Item_ID, out data, false))
                {
                    m_IconList.Add(data.PartnerIconID);
                    // The grade is used as an index into the background table, e.g. grade 2 picks
                    // ITEM_BACKGROUND[2].
                    m_IconBGList.Add(CONSTANTS.ITEM_BACKGROUND[data.Grade]);
                }
            }

            // Stopping by name first leaves only one animation loop running when the gacha is
            // restarted.
            StopCoroutine("StartPartnerGachaBody");
            Coroutine copooutine = StartCoroutine("StartPartnerGachaBody");
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("TEXT_50_ERROR_NETWORK"), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
            CloseGacha();
        }
	}

	public void SetResult(List<Player> resultPartner)
	{
		// Only the first partner in the list is shown; a null there is treated as a failed server
		// reply.
		if (resultPartner[0] == null)
		{
			// 서버 오류로 결과 수신 실패한 경우
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("TEXT_50_ERROR_NETWORK"), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
			CloseGacha();
			return;
		}
        
		m_ResultPlayer = resultPartner[0];
	}

    IEnumerator StartPartnerGachaBody()
    {
        float updateTime = 0.05f;
        float updateTimeLimit = 1.0f;

        int index_ = 0;

        // Ends once SetResult stores a player; each pass shows the next icon, wraps to index 0
        // after the last, and waits 0.05 seconds.
        while (updateTimeLimit <= 0.0f || m_ResultPlayer == null)
        {
            updateTimeLimit = updateTimeLimit + updateTime;

            m_ResultIcon.spriteName = m_IconList[index_];
            m_ResultIconBG.spriteName = m_IconBGList[index_];

            ++index_;

            if (index_ >= m_IconList.Count)
            {
                index_ = 0;
            }

            yield return new WaitForSeconds(updateTime);
        }

        GameDB.PC_Status data;

        // The final icon is looked up by the player's class rather than by a gacha box item ID.
        if (AbstractSingleton<GameDB>.Instance.GetData(m_ResultPlayer.byClass, out data))
        {
            m_ResultIcon.spriteName = data.PartnerIconID;
            m_ResultIconBG.spriteName = CONSTANTS.ITEM_BACKGROUND[data.Grade];
        }
        
        ShowSuccessEffect();
        string occupationFormat = GameDB.GetLocalizedString("TEXT_50_OCCUPATION");
        m_DestroyFailLabel.text = string.Format(
                                    occupationFormat
                                    , data.GetClassNameText()
                                    , data.GetGradeText()
                                );

        m_ResultGrid.SetActive(true);
        Network.Instance.RefreshPlayerPartner();
    }

	public void TouchDimLayer(GameObject sender)
	{

	}

	public void CloseGacha()
	{
        StopCoroutine("StartPartnerGachaBody");
		gameObject.SetActive(false);
		// Unity's overloaded null check treats a destroyed object as null, so ShowSuccessEffect
		// builds a fresh effect on the next gacha.
		if( null != m_SuccessEffect )
		{
			Destroy(m_SuccessEffect);
		}
	}

	void ShowSuccessEffect()
	{
		// While an effect exists, further calls neither replay the sound nor stack another effect.
		if( null == m_SuccessEffect )
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 3.0f, 5.0f);
			m_SuccessEffect = GameObject.Instantiate( AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SMELT_SUCCESS_EFFECT, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			// Parenting under CenterPoint and zeroing the local position centres the effect on
			// that anchor.
			m_SuccessEffect.transform.parent = this.transform.FindChild("CenterPoint");
			m_SuccessEffect.transform.localPosition = UnityEngine.Vector3.zero;
			BoxEffect box = m_SuccessEffect.AddComponent<BoxEffect>();
			box.durationTime = 2f;
		}
	}
	#endregion functions
}
