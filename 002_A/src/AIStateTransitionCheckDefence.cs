/*
 * Polls, at most once per checkInterval, whether the controller is within 2 units of the Vector3
 * stored in the POS variable, and returns true when that matches is_arrival. When no position is
 * stored, no transition happens.
 */
using UnityEngine;

/// <summary>
/// 防衛位置に到着したかのチェック
/// </summary>
public class AIStateTransitionCheckDefence : AIStateTransition
{
	private float checkInterval;
	private float lastCheckTime;
	private bool is_arrival;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckDefence( bool p_is_arrival, float _checkInterval )
	{
		is_arrival = p_is_arrival;
		checkInterval = _checkInterval;
		lastCheckTime = 0f;
	}

	/// <summary>
	/// 防衛目的地に到着したかのチェック
	/// </summary>
	protected override bool CanTransition()
	{
		float time = MainManager.Instance.GetTime();
		if( checkInterval < ( time - lastCheckTime ) ) {
			lastCheckTime = time;

			// 防衛位置を取得する
			object objPos = state.GetAIController().GetVariable( NetworkObject.VariableName.POS );
			if( null != objPos )
			{
				// 防衛位置
				Vector3 targetObject = (Vector3)objPos;
				// 目的地に到着したか？
				bool bArrival = ( targetObject - state.GetAIController().GetTransform().position).sqrMagnitude < 2.0f * 2.0f;
				return ( bArrival == is_arrival );
			}
		}
		// 状態遷移しない
		return false;
	}
}
