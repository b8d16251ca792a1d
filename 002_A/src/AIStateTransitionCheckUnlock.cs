/*
 * Finds a barricade the AI partner can open with a held item and decides whether to switch to it.
 * Search gathers barricades near partnerLogic through stageObject.SearchTargetPair. It returns the
 * first one that is alive, matches the item type, is not claimed by another partner, and is either
 * keyless or has a key trigger reachable by NavMesh path. CanTransition runs Search at most once
 * per checkInterval, ignores the barricade already stored in variableName, and, for JAIL or PROP,
 * yields when that other target is nearer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パートナーが未開放アイテムをチェックする
/// </summary>
public class AIStateTransitionCheckUnlock : AIStateTransition
{
	/// <summary>
	/// 未開放アイテム以外のアイテムのチェックの種類
	/// </summary>
	public enum CheckOther
	{
		/// <summary>
		/// NONE skips the extra distance comparison. JAIL compares against FindJail from
		/// AIStateTransitionCheckRescue, and PROP compares against FindProp from
		/// AIStateTransitionCheckUnlockProp.
		/// </summary>
		NONE,
		JAIL,
		PROP,
	}

	private AbstractLogic partnerLogic;
	private InGameItemType itemType;
	private float					checkInterval;
	private float					lastCheckTime;
	private string	variableName;
	private CheckOther	checkOtherType;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckUnlock( AbstractLogic _partnerLogic, InGameItemType _itemType, float _checkInterval, string _variableName, CheckOther _checkOtherType = CheckOther.NONE )
	{
		partnerLogic = _partnerLogic;
		itemType = _itemType;
		checkInterval = _checkInterval;
		lastCheckTime = 0f;
		variableName = _variableName;
		checkOtherType = _checkOtherType;
	}

	/// <summary>
	/// キーが一致するものの検索
	/// </summary>
	public static Barricade Search( AbstractLogic partner, AbstractLogic partnerLogic, InGameItemType itemType, float range = 20f )
	{
		// If no item of the requested type is held, null is returned before any search is made.
		if( 0 >= partner.GetItemCount(itemType) ) return null;
		Vector3 currentPos = partnerLogic.GetTransform().position;
		// The search centres on partnerLogic's position, but the path below starts from partner's
		// own position. CanTransition leaves range at its default of 20.
		List<NetworkObject> findList = partner.stageObject.SearchTargetPair( ComponentType.Barricade, ref currentPos, 0f, range, 0, MonsterLogic.MobType.NONE, true );
		if( null != findList ) {
			if( 0 < findList.Count ) {
				// パートナーを取得
				PartnerLogic otherPartner = partner.GetComponent<PartnerLogic>();

				// そもそもバリケードとパートナーが通信できない環境(オフラインなど)でパートナーが取得できない可能性がある。
				
				for( int i = 0; i < findList.Count; ++i ) {
					// Results are taken in list order and the first one to pass every filter is
					// returned, so the order of SearchTargetPair decides which barricade is
					// picked.
					NetworkObject networkObject = findList[i];
					Barricade barricade = (Barricade)networkObject.GetLogic();
					// 処理済みのバリケードを避ける
					if( !barricade.IsDead() ) {
						// 解除しようとしているのが通常アイテム+通常バリケード or 特殊アイテム+特殊バリケード の組み合わせの場合
						if( ( itemType == InGameItemType.NORMAL && barricade.completeType == CompleteType.NORMAL ) ||
							( itemType == InGameItemType.SPECIAL && barricade.completeType == CompleteType.SPECIAL ) ) {
							// すでに他のAIパートナーが対象としているかをチェック
							if( null == otherPartner || !otherPartner.GetPartnerStageLogic().IsAlreadyAnotherPartnerDoing( PartnerLogic.PARTNER.PARAM_UNLOCK_TARGET, barricade, otherPartner ) ) {
								// キーが一致するものを探すフィルタ
								BarricadeWithKey bk = barricade.GetComponent<BarricadeWithKey>();
								// A barricade without BarricadeWithKey is returned at once, with
								// no path check.
								if( null != bk ) {
									// When partner has no PartnerLogic component, keyed barricades
									// with a skill level above zero are skipped. Level 0 still
									// goes on to the path check.
									if( null == otherPartner && bk.skillLevel > 0 ) {
										// オフラインではスキルレベルが必要なものは処理しないようにする
										continue;
									}
									// 経路探索をして到達可能であれば、開放可能と判断する
									UnityEngine.NavMeshPath path = new UnityEngine.NavMeshPath();
									Vector3 startPos = partner.GetTransform().position;
									Vector3 endPos = bk.trigger.transform.position;
									// A failed path lets the loop move on to the next barricade,
									// so a barricade with an unreachable key trigger is never
									// chosen.
									if( MovableObject.SearchPath( ref startPos, ref endPos, ref path ) ) {
										return barricade;
									}
								} else {
									return barricade;
								}
							}
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 他アイテムの確認
	/// </summary>
	protected override bool CanTransition()
	{
		float time = MainManager.Instance.GetTime();
		if( checkInterval < ( time - lastCheckTime ) ) {
			lastCheckTime = time;

			// 条件を満たす未開放アイテムの検索
			Barricade barricade = Search( state.GetAIController(), partnerLogic, itemType );
			// 未開放アイテムがあった
			if( barricade != null )
			{
				// 未開放アイテムがすでに対象として設定されているかを調べる
				object unlocker = state.GetAIController().GetVariable( variableName );
				// If the stored target is this same barricade, no transition occurs, so the state
				// does not restart for a target it already holds. A different value or an empty
				// one proceeds.
				if( null != unlocker )
				{
					AbstractLogic unlockerLogic = (AbstractLogic)unlocker;
					// すでに設定されているものが現在の未開放アイテムと同じだった
					if( unlockerLogic == barricade )
					{
						// 解除しない
						return false;
					}
				}

				// Both sides are squared distances, so the order matches plain distance. A jail 3
				// units away (9) beats a barricade 5 units away (25) and blocks the transition. A
				// null jail never blocks.
				if( CheckOther.JAIL == checkOtherType )
				{
					// 脱出の鍵を探し、未開放アイテムと距離を比べる
					Vector3 currentPos = state.GetAIController().GetTransform().position;
					JailLogic jail = AIStateTransitionCheckRescue.FindJail( state.GetAIController(), partnerLogic );
					// 未開放アイテムではなく脱出の鍵の方が近い場合
					if( jail != null && ( (jail.GetTransform().position - currentPos).sqrMagnitude < ( barricade.GetTransform().position - currentPos).sqrMagnitude ) )
					{
						// 他のアイテムを確認し、それの方が近い
						return false;
					}
				}
				else if( CheckOther.PROP == checkOtherType )
				{
					// 開放が必要なアイテムを探し、未開放アイテムと距離を比べる
					Vector3 currentPos = state.GetAIController().GetTransform().position;
					// The same rule as JAIL applies here using the prop, and a null prop never
					// blocks.
					PropLogic prop = AIStateTransitionCheckUnlockProp.FindProp( state.GetAIController(), partnerLogic );
					// 未開放アイテムよりスタッフのアイテムの方が近い場合
					if( prop != null && ( (prop.GetTransform().position - currentPos).sqrMagnitude < ( barricade.GetTransform().position - currentPos).sqrMagnitude ) )
					{
						// 他のスタッフの物を確認し、それの方が近い
						return false;
					}
				}
				// 未開放アイテムが一番近い
				return true;
			}
		}

		// 状態遷移しない
		return false;
	}
}
