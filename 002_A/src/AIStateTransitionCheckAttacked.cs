/*
 * Declares a transition whose only member is an empty constructor.
 */
using UnityEngine;

public class AIStateTransitionCheckAttacked : AIStateTransition {
	public AIStateTransitionCheckAttacked()
	{
	}
}
