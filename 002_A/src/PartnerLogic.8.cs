using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of PartnerLogic keep, under the names they use.
/// </summary>
public partial class PartnerLogic : CharacterLogic
{
	public List<AbstractLogic> autoSkillTargetList;
	protected int c0b6002141aba9f512680800367558de9;
	protected int c38308dc6dea83a87a07d4afdd499dcda;
	protected List<string> c4040b7d53d772b47bb9664134c36a252;
	protected float c56cd1a3ddaca5eba17c101600caf64eb;
	protected int c5dbda069e405d81bcb9f622291d25ac6;
	protected int c75ee04efe1d66c823ff4450895c0ee44;
	protected AIStateGroup c9976d1eea2aa5d7532c3cdc38ea9878b;
	protected Dictionary<GameObject, NetworkObject> ca20cc873acc2a4f825d1c199a0f155d9;
	protected ActionIndex ca28e593de1a49e47e665975837865132;
	protected PlayerLogic ca35143b203185cdc4c41ed780b5a4e0d;
	protected Parameter.ParameterForAttack cc703777d2b33d8aeea5822d08076d2cf;
	protected int cd2c64f81e822fee7ed73ea9ae76e4b86;
	protected bool cd37e75db7726ec7f0e1c90fc6422dc37;
	protected int cdf36868d86e83e3190953d974fd77b19;
	protected float cfafcc3288efedb2e6ce7b2f958dea376;
	protected int cfeb1a239353c37e95eaf13692d1d9ee6;
	public int combatLogicType;
	public bool exCombatState;
	public string gorillageName;
	public bool isSelected;
	public NetworkObject network_target_id;
	public int partnerIndex;
	public int saveTargetGroupID;
}
