/*
 * Polls, at most once per checkInterval of MainManager time, the distance from the AI controller
 * to the object held in the controller variable named by unlockingBarricade. The result is matched
 * against condition, so the same class can signal either arriving or moving away. A vanished
 * target counts as a transition. A missing variable logs an error and does not transition.
 */
using UnityEngine;

/// <summary>
/// パートナーが未開放アイテムに到達したかのチェック
/// 継続的にチェックを行うので、離れたことも検出する
/// </summary>
public class AIStateTransitionCheckArrivedToUnlock : AIStateTransition
{
	private float					checkInterval;
	private float					lastCheckTime;
	private string	unlockingBarricade;
	private float	minDistance;
	private bool	condition;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AIStateTransitionCheckArrivedToUnlock( float _checkInterval, string _barricade, float _minDistance = 1.5f, bool _condition = true )
	{
		checkInterval = _checkInterval;
		lastCheckTime = 0f;
		unlockingBarricade = _barricade;
		minDistance = _minDistance;
		condition = _condition;
	}

	/// <summary>
	/// 目的地に到達したかのチェック
	/// </summary>
	protected override bool CanTransition()
	{
		float time = MainManager.Instance.GetTime();
		// The comparison is strict. With an interval of 0.5 and the last check at 10.0, a check at
		// 10.5 is skipped and one at 10.6 runs. Because lastCheckTime starts at 0, the first check
		// waits until the time exceeds the interval.
		if( checkInterval < ( time - lastCheckTime ) ) {
			lastCheckTime = time;

			// 目的とするアイテムを探す
			object objUnlocker = state.GetAIController().GetVariable( unlockingBarricade );
			if( null != objUnlocker )
			{
				Transform tf = null;
				// Any value that is not exactly a GameObject is cast to AbstractLogic.
				if( typeof(GameObject) == objUnlocker.GetType() )
				{
					GameObject goUnlocker = (GameObject)objUnlocker;
					// A destroyed GameObject compares equal to null under Unity's overloaded ==,
					// so tf stays null and the lost-target branch below is taken.
					tf = ( goUnlocker != null ) ? goUnlocker.transform : null;
				}
				else
				{
					tf = ( (AbstractLogic)objUnlocker ).GetTransform();
				}

				// バリケードが見つかった
				if( tf != null )
				{
					// 未開放アイテム
					Transform targetObject = tf;

					// プレイヤーと未開放アイテムの距離
					float distance = ( targetObject.position - state.GetAIController().GetTransform().position ).sqrMagnitude;
					// Squared values avoid a square root. With minDistance 1.5 the bound is 2.25,
					// so a gap of 1.4 (1.96) is inside. A condition of false inverts the answer.
					return ( ( distance < ( minDistance * minDistance ) ) == condition );
				}
				else
				{
					// 見失った(destroy済み)
					return true;
				}
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("IA no such state value. ");
				// 状態遷移しない
				return false;
			}
		}
		// 状態遷移しない
		return false;
	}
}
