/*
 * Searches for a target of searchObjectType within viewRange of the AI controller through
 * Network.Instance.IsIn, and stores the found object's logic in the controller variable named by
 * variableName, where later states and transitions can read it. If variableName is null or nothing
 * is found, nothing is written, and any earlier value of that variable stays as it was.
 */
using UnityEngine;

//------------------------------------------------------------------------
// ステート遷移時に必ず呼び出される処理。
//------------------------------------------------------------------------
public class AIStateCommandSetTarget : AIStateCommand
{
	private	ComponentType		searchObjectType;
	private float				viewRange;
	private string				variableName;
	private bool				outputLog;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="_searchObjectType">設定するオブジェクトのタイプ</param>
	/// <param name="_viewRange">視界距離</param>
	/// <param name="_variableName">設定する変数名</param>
	public AIStateCommandSetTarget( AbstractLogic caref, ComponentType _searchObjectType, float _viewRange, string _variableName, bool _outputLog = false ) : base( caref )
	{
		searchObjectType = _searchObjectType;
		viewRange = _viewRange;
		variableName = _variableName;
		outputLog = _outputLog;
	}
	/// <summary>
	/// ターゲットを設定し、ログを出力する
	/// </summary>
	public override void Do()
	{
		// 条件を満たすターゲットを検索する
		NetworkObject targetObject = Network.Instance.IsIn(
			GetAIController().GetTransform().position,
			viewRange,
			searchObjectType );

		// The search still runs when the name is null; only the store and the log are skipped.
		if( variableName != null )
		{
			if( null != targetObject )
			{
				GetAIController().SetVariable( variableName, targetObject.GetLogic() );
				// The log line carries the variable name and the sub ID taken from the found
				// object's network ID.
				if( outputLog )
				{
					// ログを出す
					AbstractSingleton<Logger>.Instance.DE_LOG( "FIND_TARGET " + variableName + " " + NUID.GetSubID( targetObject.networkID ).ToString() );
				}
			}
		}
	}
}
