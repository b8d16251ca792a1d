using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダンジョン無制限の全員ランキング
/// ItemScrollManager にアタッチしているので注意！
/// </summary>
public class DungeonUnlimitedScrollManager : MonoBehaviour {
	private List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking> rankingList = new List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking>();
	private ItemScrollManager itemScrollManager;
	private DungeonUnlimitedReadyUIControl ready;
	private Vector3 savedCameraPosition;
	
	// 初期化
	void Awake() {
		this.itemScrollManager = this.gameObject.GetComponent<ItemScrollManager>();
	}

	/// <summary>
	/// ランキング一覧リストの数を取得します
	/// </summary>
	/// <returns>The ranking list count.</returns>
	public int GetRankingListCount() {
		// rankingList is created at field initialisation and only cleared, so this null check
		// never returns 0 in the shown code.
		if (null != rankingList) {
			return rankingList.Count;
		} else {
			return 0;
		}
	}
	/// <summary>
	/// 自分がランキング上位に居るかしらべる
	/// </summary>
	/// <returns>The my rank list.</returns>
	public bool isMyRankList() {
		var myUUID = Network.Instance.GetMyInfo();

		// Matches only on uuid; returns true if any entry carries the current player's uuiddb,
		// regardless of rank position.
		var my = rankingList.Find(userdata => userdata.uuid == myUUID.uuiddb);
		if (null != my) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// ランキング一覧リストを追加します。
	/// </summary>
	/// <param name="ranking">Info.</param>
	public void AddRankingList(DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking ranking) {
		this.rankingList.Add(ranking);
	}

	/// <summary>
	/// ランキング一覧リストをクリアします。
	/// 再度セット（まわしなおす）
	/// </summary>
	public void ResetRankingList() {
		this.rankingList.Clear();
		
		// The total must be set to the now-empty count before StartScroll, so the scroller does
		// not ask SetData for cleared indices.
		SetTotalItemNum();
		this.itemScrollManager.ResetItemScrollPos();
	}

	/// <summary>
	/// 準備が整った
	/// </summary>
	public void ScrollMangerReady() {
		SetTotalItemNum();
	}
	
	/// <summary>
	/// 新しく（表示）リストアイテムの数を ItemScrollManager に伝える
	/// </summary>
	/// <remarks>
	/// num -1 でランキング一覧リストの数をセットします。
	/// </remarks>
	/// <param name="num">Number.</param>
	public void SetTotalItemNum(int num = -1) {
		// A num of -1 means "use the ranking list count", so -1 can never be passed as a literal
		// total; any other value, including 0, is sent unchanged.
		itemScrollManager.SetTotalItem((-1 == num)?this.rankingList.Count:num, true);
	}

	/// <summary>
	/// 表示（リスト）に渡されたアイテムを入れる
	/// </summary>
	/// <param name="itemData">Item data.</param>
	public void SetData(ItemScrollManager.ITEM_DATA itemData) {
		if(null != itemData.item){
			DungeonRankingScrollSlot slot = itemData.item.GetComponent<DungeonRankingScrollSlot>();

			// itemData.index indexes rankingList directly, so the total passed to SetTotalItemNum
			// must not exceed rankingList.Count or this throws.
			slot.SetData(this.rankingList[itemData.index]);
		}
	}

	public void SetReady(DungeonUnlimitedReadyUIControl ready) {
		this.ready = ready;
	}

	void InvokeEndOfList(System.Object data) {
		AbstractSingleton<Logger>.Instance.DE_LOG ("this bottom item end of list end aaa");
		if (this.ready != null) {
			this.ready.SetEndOfList (true);
		}
	}

	/// <summary>
	/// スクロールしていたランキングのカメラ位置を覚えておく
	/// </summary>
	public void SaveCameraPosition() {
		savedCameraPosition = this.itemScrollManager.viewportCamera.transform.localPosition;
	}

	/// <summary>
	/// 覚えておいたカメラ位置をセットする
	/// </summary>
	/// <param name="isReset">bool</param>
	public void SetSavedCameraPosition(bool isReset = false) {
		if (isReset) {
			savedCameraPosition = Vector3.zero;
		}
		// A zero vector counts as "nothing saved", so a scroll position saved at exactly the
		// origin falls back to initCamPos.
		if (savedCameraPosition.Equals(Vector3.zero)) {
			this.itemScrollManager.viewportCamera.transform.localPosition = this.itemScrollManager.initCamPos;
		} else {
			this.itemScrollManager.viewportCamera.transform.localPosition = savedCameraPosition;
		}
	}

	/// <summary>
	/// クエストクリアしたデータを更新されて帰ってきた時にクエストクリアのフラグを付加する
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetQuestLevelClearFlug(Dictionary<long, string> value) {
		// Returns early if Awake has not yet fetched the ItemScrollManager, for example when this
		// is called before activation.
		if (null == this.itemScrollManager) {
			return;
		}
		var questSlots = this.itemScrollManager.GetUsedItemList();

		if (null != questSlots) {
			foreach (var userQuestData in questSlots) {
				if (null != userQuestData.Value) {
					var scrollSlot = userQuestData.Value.GetComponent<DungeonRankingScrollSlot>();
					if (null != scrollSlot) {
						scrollSlot.SetDungeonClearLvDic(value);
					}
				}
			}
		}
	}

	private bool isTypeList;

	// Whether the rows are listed by dungeon type rather than by rank.
	public void SetScrollTypeList(bool isTypeList) {
		this.isTypeList = isTypeList;
	}

	/// <summary>
	/// Empties the rows shown; the ranking kept is shown again by SetTotalItemNum.
	/// </summary>
	public void ClearItem() {
		this.itemScrollManager.SetTotalItem(0, true);
	}

	/// <summary>
	/// The player's own rank in the list, 0 while the player is not in it.
	/// </summary>
	public int GetMyRankingString() {
		var myInfo = Network.Instance.GetMyInfo();
		var my = rankingList.Find(userdata => userdata.uuid == myInfo.uuiddb);
		return (null != my) ? my.rank : 0;
	}

	/// <summary>
	/// Hands the players' profile picture addresses (by player id) to the rows shown.
	/// </summary>
	public void UpdateProfileImageUrls(Dictionary<long, string> urls) {
		if (null == this.itemScrollManager || null == this.itemScrollManager.GetUsedItemList()) {
			return;
		}
		foreach (var item in this.itemScrollManager.GetUsedItemList()) {
			if (null != item.Value) {
				var scrollSlot = item.Value.GetComponent<DungeonRankingScrollSlot>();
				if (null != scrollSlot) {
					scrollSlot.SetProfileImageUrls(urls);
				}
			}
		}
	}
}
