/*
 * Throttled check that re-evaluates at most once per _rCheckCoolTime, and fires when "heal is
 * ready and HP is low" matches the expected _bResult.
 */
using UnityEngine;

public class AIStateTransitionCheckHealPC : AIStateTransition
{
	private AbstractLogic _logicOwner;

	private int _nPercentageHP;

	private float _rCoolTime;

	private ActionIndex _nHealAction;

	private bool _bResult;

	private float _rPrevCheckTime;

	private float _rCheckCoolTime;

	public AIStateTransitionCheckHealPC(AbstractLogic owner, int nPercentageHP, float rCoolTime, ActionIndex nAction, bool bResult, float rCheckCoolTime)
	{
		_logicOwner = owner;
		_nPercentageHP = nPercentageHP;
		_rCoolTime = rCoolTime;
		_bResult = bResult;
		_nHealAction = nAction;
		_rCheckCoolTime = rCheckCoolTime;
		_rPrevCheckTime = 0.0f;
	}

	protected override bool CanTransition ()
	{
		float rCheckTime = MainManager.Instance.GetTime();
		// Calls inside the check interval return false whatever _bResult is.
		if (rCheckTime - _rPrevCheckTime > _rCheckCoolTime) 
		{
			_rPrevCheckTime = rCheckTime;

			float rActionTime = this.Parent.Parent.getCoolTime (_nHealAction);
			Parameter param = _logicOwner.GetComponent<Parameter> ();
			// Example: MAX_HP 200 at 30 percent gives a threshold of 60, and the heal action's
			// recorded time must also be at least _rCoolTime in the past.
			bool bCheckResult = (rCheckTime - rActionTime >= _rCoolTime) && (param.GetHP() <= param.MAX_HP * _nPercentageHP / 100);
			if( bCheckResult == _bResult )
			{
				Log( "Debug del HealPCResult" , "" );
			}
			return bCheckResult == _bResult;
		}
		return false;
	}
}
