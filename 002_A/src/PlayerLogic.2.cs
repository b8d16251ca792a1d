using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of PlayerLogic keep, under the names they use.
/// </summary>
public partial class PlayerLogic : CharacterLogic
{
	public List<float> lastDamageRecord;
	public int lastReceivedDamage;
	protected Parameter cmnVars { get { return parameter; } set { parameter = value; } }
	protected NetworkObject netObject { get { return networkObject; } set { networkObject = value; } }
	protected AIStateGroup aiStateMachine { get { return aiStateGroup; } set { aiStateGroup = value; } }
}
