/*
 * Tests, on every call with no interval, whether the partner's debuff state equals defective_mode.
 * A live puppet forces a transition. Otherwise, a partner holding at least one GAGAKOTOIRE item is
 * checked with IsDebuffTargetEffect on its effect flags, and a missing partner or missing item
 * counts as not debuffed.
 */
using UnityEngine;

/// <summary>
/// Playerがデバフ状態かのチェック
/// </summary>
public class AIStateTransitionCheckCleanDebuff : AIStateTransition
{
	private bool	defective_mode;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckCleanDebuff( bool _defective_mode )
	{
		defective_mode = _defective_mode;
	}

	/// <summary>
	/// デバフ状態を継続しているかのチェック
	/// </summary>
	protected override bool CanTransition()
	{
		PartnerLogic partner = state.GetAIController().GetComponent<PartnerLogic>();
		if( null != partner )
		{
			// デバフ状態の場合はスキル使用を許可させる
			if( partner.isAlivePuppet() )
			{
				return true;
			}
		}
		// ガガコトを持っていなければ常に、Defectiveではない
		bool defective = false;
		if( null != partner && partner.GetItemCount( InGameItemType.GAGAKOTOIRE ) > 0 )
		{
			defective = AbstractLogic.IsDebuffTargetEffect( partner.GetSkillEffectDisplayFlag() );
		}
		return defective == defective_mode;
	}
}
