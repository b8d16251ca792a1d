using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of MonsterLogic keep, under the names they use.
/// </summary>
public partial class MonsterLogic : AbstractLogic
{
	public AIStateTransitionTime attackIntervalTransition;
	protected AIStateTransitionDistance c0019fc54ae97123e0bfc9c6b4cd00f2e;
	protected Vector3 c2bc35740906686554cacc67e0ad6502b;
	protected GameObject c38cec8a85302499a6ad125c6519a589b;
	protected AIStateCommandResetAttackTime c8c64ff7a8651a55aa8abc91d71dec245;
	protected List<float> ca3a94e6774e67544f6376fd02bf09e35;
	protected int ca4af9c735dbfc391e27dcdc1fb584338;
	protected AIStateGroup cbc19ff1ab0a492b53e6180da991570b5;
	protected int cc1d9276cc287eecf6f07d55f5056d31c;
	protected List<GameObject> ccd28c3bd28252df09a29186278830294;
	protected int ce0de38b51a853daaca9977b4e6c93dcb;
	protected AIStateTransitionTime ce13479106898a7ca9841dbfdffb59f3d;
	protected AIStateTransitionDistance cf50a8fa6d1b2a3ba5af354823b710188;
	protected AbstractLogic cfc553762861cb2f7a87c715f2a398765;
	public int hpRemained;
	public int mGroupIndex;
	public int mPlayerState;
	public float mPlayerStateTime;
	public float mSearchTargetUpdateTime;
	public AIStateTransitionProperAttackPosition properAttackPositionTransition;
	public AIStateCommandResetAttackTime resetAttackTimeCommand;
	public AIStateGroup rootStateGroup;
	protected NetworkObject _networkObject { get { return networkObject; } set { networkObject = value; } }
	protected Parameter _status { get { return parameter; } set { parameter = value; } }
}
