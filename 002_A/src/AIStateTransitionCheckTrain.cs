/*
 * Polls, at most once per checkInterval, whether the object partnerLogic is carrying is a living
 * monster within 15 units of partnerLogic that differs from the controller's TRAIN_TARGET
 * variable. Find returns that monster or null, and CanTransition turns the result into a bool. The
 * variable is read here but never written.
 */
using UnityEngine;

/// <summary>
/// パートナーが運搬中の敵キャラの確認を行う
/// </summary>
public class AIStateTransitionCheckTrain : AIStateTransition
{
	private AbstractLogic partnerLogic;
	private float					checkInterval;
	private float					lastCheckTime;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckTrain( AbstractLogic _partnerLogic, float _checkInterval )
	{
		partnerLogic = _partnerLogic;
		checkInterval = _checkInterval;
		lastCheckTime = 0f;
	}


	/// <summary>
	/// ターゲットとなる運搬中の敵キャラが近くにいるかをチェック
	/// </summary>
	/// <param name="check">自分自身(AIコントローラ)</param>
	/// <param name="partner">AIパートナーのロジック</param>
	public static AbstractLogic Find( AbstractLogic check, AbstractLogic partner )
	{
		// 自分が運ぶ対象
		AbstractLogic myTarget = partner.GetCarryingObject();

		if( null != myTarget )
		{
			// すでにターゲットとして設定されているもの
			AbstractLogic current = null;
			object objCurrent = check.GetVariable( "TRAIN_TARGET" );
			if( null != objCurrent )
			{
				current = (AbstractLogic)objCurrent;
			}
			// This is a reference comparison. Once the carried monster is stored as TRAIN_TARGET,
			// Find returns null for it, so the transition fires only for a newly carried object.
			if( current != myTarget )
			{
				if( NetworkObject.ClassType.MONSTER == myTarget.GetNetworkObject().classType )
				{
					MonsterLogic theOther = (MonsterLogic)myTarget;
					if( null != theOther )
					{
						if( !theOther.IsDead() )
						{
							// The squared gap is compared against 225. A monster 14 units away
							// (196) qualifies, and one 16 units away (256) does not.
							if( ( theOther.GetTransform().position - partner.GetTransform().position ).sqrMagnitude < 15.0f * 15.0f )
							{
								return myTarget;
							}
						}
					}
				}
			}
		}
		return null;
	}


	/// <summary>
	/// 運搬中の敵キャラが近くにいるかのチェック
	/// </summary>
	protected override bool CanTransition()
	{
		float time = MainManager.Instance.GetTime();
		if( checkInterval < ( time - lastCheckTime ) ) {
			lastCheckTime = time;
			return ( null != Find( state.GetAIController(), partnerLogic ) );
		}

		// 状態遷移しない
		return false;
	}
}
