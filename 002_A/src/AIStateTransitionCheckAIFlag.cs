/*
 * Fires when whether the owner, reached through Parent.Parent, has the given AI flag matches
 * _bReflect.
 */
using UnityEngine;

public class AIStateTransitionCheckAIFlag : AIStateTransition
{
	private bool _bReflect;

	private int _nFlagID;

	public AIStateTransitionCheckAIFlag(int nFlagID, bool bReflect)
	{
		_bReflect = bReflect;

		_nFlagID = nFlagID;
	}

	protected override bool CanTransition()
	{
		bool bOriginResult = this.Parent.Parent.HasAIFlag(_nFlagID);
		return _bReflect == bOriginResult;
	}
}
