/*
 * At most once per checkInterval, asks Find whether the AI controller should go and revive
 * partnerLogic. Find is public and static so the same test can be run elsewhere. It requires at
 * least one MEMORIAL_ITEM held, a dead downPlayer, and a stage object whose
 * IsLivingBeingInSafetyZone returns false.
 */
using UnityEngine;

/// <summary>
/// パートナーが助けるダウン者の確認を行う
/// </summary>
public class AIStateTransitionCheckRevival : AIStateTransition
{
	private AbstractLogic partnerLogic;
	private float					checkInterval;
	private float					lastCheckTime;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckRevival( AbstractLogic _partnerLogic, float _checkInterval )
	{
		partnerLogic = _partnerLogic;
		checkInterval = _checkInterval;
		lastCheckTime = 0f;
	}

	/// <summary>
	/// メモリアルアイテムの確認
	/// </summary>
	public static bool Find( AbstractLogic partner, AbstractLogic downPlayer )
	{
		// メモリアルアイテムを持っていない時は処理しない
		if( 0 >= partner.GetItemCount( InGameItemType.MEMORIAL_ITEM ) ) return false;

		if( downPlayer.IsDead() )
		{
			// 外界判定
			StageObject stage = AbstractSingleton<MainManager>.Instance.stageObject;
			// When stageObject is null the check falls through to false, so no revival is started.
			if( null != stage && !stage.IsLivingBeingInSafetyZone() )
			{
				// メモリアルのアイテムを持っている時は問答無用で復活作業を行う
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// ダウン者が存在するかのチェック
	/// </summary>
	protected override bool CanTransition()
	{
		float time = MainManager.Instance.GetTime();
		if( checkInterval < ( time - lastCheckTime ) ) {
			lastCheckTime = time;
			// The controller is passed as the item holder, and partnerLogic is passed as the
			// downed player being checked.
			return Find( state.GetAIController(), partnerLogic );
		}

		// 状態遷移しない
		return false;
	}
}
