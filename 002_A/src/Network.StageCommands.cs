/*
 * Builds binary packets for a stage session and sends them to the server: the end-of-stage result
 * report, plus player and component (host-side) movement, skill, spawn, despawn and damage events.
 * Every sender follows the same order on a fresh ZPacket: StartPacket with the protocol code, the
 * Add calls in a fixed field order, EndPacket, then SendPacket. SendStageFinish pulls used potions
 * from the current stage's player, stores the finished packet in a reused retry helper, and then
 * calls ResetStageData to clear the per-stage keys and object tables. Player move and stop, and
 * all component senders, return without sending in single mode; the component senders also require
 * this client to be the host.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Network : ZTCPPacket
{
	/// <summary>
	/// Sends nothing and registers no handler unless _stageAuthKey is set. ResetStageData clears
	/// that key at the end, so a second call sends nothing until a new key is stored.
	/// </summary>
	public void SendStageFinish(int success = 0, int score = 0, int cleartime = 0, int gold_extra = 0, List<CommonItem> addedItems = null, int PEB = 0, int[] partner_ids = null, bool subMissionSuccess = false, int doctor_id = -1, CallbackHandler handler = null)
	{
		if (this._stageAuthKey == null)
		{
		}
		else
		{
			PROTOCOL key = PROTOCOL.STAGE_FINISH2;
			// Replaces any earlier handler for this protocol; a null handler is stored as well.
			this._protocolHandlers[key] = handler;
			ZPacket zPacket = new ZPacket();
			zPacket.StartPacket((int)key);
			zPacket.AddByte((byte)success);
			zPacket.AddString(this._stageAuthKey);
			zPacket.AddInt(score);
			zPacket.AddInt(gold_extra);
			// The added-item count is not written to the packet and is used only in the closing
			// log line.
			int num = 0;
			if (addedItems != null)
			{
				num = addedItems.Count;
				using (List<CommonItem>.Enumerator enumerator = addedItems.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CommonItem current = enumerator.Current;
						zPacket.AddByte(current.slot);
						zPacket.AddInt(current.itemid);
						zPacket.AddInt(current.count);
					}
				}
			}
			// No count precedes the item list, so this zero byte marks where the variable-length
			// entries end.
			zPacket.AddByte(0);
			// Cleared first so the field holds only this stage's used items; it stays null when
			// there is no stage object or player.
			this.usedItems = null;
			StageObject instance = StageObject.GetGlobalInstance();
			if (instance != null)
			{
				if (instance.GetMyPlayer() != null)
				{
					this.usedItems = instance.GetMyPlayer().GetUsedItem();
					if (this.usedItems != null)
					{
						foreach (KeyValuePair<ActionIndex, AbstractLogic.UsedItemData> current2 in this.usedItems)
						{
							// Zero-count entries are skipped. Each sent entry is potionSlot byte,
							// slot byte, itemid int, count int, and each is also reported to the
							// usage tracking call.
							if (current2.Value.count > 0)
							{
								AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
								{
									"StageParameter.cs/SetStageResult() itemid=",
									current2.Value.item.itemid,
									" count=",
									current2.Value.count,
									" potionSlot=",
									current2.Value.potionSlot,
									" slot=",
									current2.Value.item.slot
								}));
								zPacket.AddByte((byte)current2.Value.potionSlot);
								zPacket.AddByte(current2.Value.item.slot);
								zPacket.AddInt(current2.Value.item.itemid);
								zPacket.AddInt(current2.Value.count);
								UpsightControl.TrackEventPotionUse(current2.Value.item.itemid, current2.Value.count);
							}
						}
					}
				}
			}
			// Terminates the used-potion list, just as the earlier zero byte terminates the
			// added-item list.
			zPacket.AddByte(0);
			zPacket.AddInt(PEB);
			if (partner_ids != null)
			{
				int[] array = partner_ids;
				for (int i = 0; i < array.Length; i++)
				{
					int num2 = array[i];
					// Each partner id is cast to a byte, so only the low byte is sent; for
					// example, 300 is sent as 44.
					zPacket.AddByte((byte)num2);
					AbstractSingleton<Logger>.Instance.DE_LOG("StageParameter.cs/SetStageResult() partner_id=" + num2);
				}
			}
			// Terminates the partner list, followed by the sub-mission flag as 1 or 0.
			zPacket.AddByte(0);
			zPacket.AddByte((!subMissionSuccess) ? (byte)0 : (byte)1);
			AbstractSingleton<Logger>.Instance.DE_LOG("SubMissionSuccess = " + subMissionSuccess);
			// Any negative doctor id is sent as -1, so -5 becomes -1.
			if (doctor_id > -1)
			{
				zPacket.AddShort((short)doctor_id);
			}
			else
			{
				zPacket.AddShort(-1);
			}
			AbstractSingleton<Logger>.Instance.DE_LOG("Doctor_id = " + doctor_id);
			zPacket.AddInt(cleartime);
			zPacket.EndPacket(true);
			// Clears the packet held from a previous finish before the new one is sent and stored.
			if (this._stageFinishRetry != null)
			{
				this._stageFinishRetry.ResetStageFinishPacket();
			}
			bool success2 = this.SendPacket(zPacket, true, true);
			if (this._stageFinishRetry == null)
			{
				// Created once and reused; the answer to its retry popup is delivered as the
				// "NetworkRetryToSendStageFinishPacket" message on this game object.
				this._stageFinishRetry = new _RetryForStageFinish(base.gameObject, "NetworkRetryToSendStageFinishPacket");
			}
			// The retry helper keeps this exact packet so it can be sent again without rebuilding
			// it.
			this._stageFinishRetry.SetPacket(zPacket);
			// Runs after the packet is built and stored, because building it needs _stageAuthKey,
			// which this call clears.
			this.ResetStageData();
			AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
			{
				"Send Stage Finish success=",
				success,
				" score=",
				score,
				" gold_extra=",
				gold_extra,
				" itemcount=",
				num
			}));
		}
	}
	/// <summary>
	/// Drops the arena, dungeon and stage session data and empties the object tables, so the next
	/// stage starts from an empty state.
	/// </summary>
	private void ResetStageData()
	{
		this._arenaAuthKey = null;
		this._arenaTargetUuid = 0L;
		this._dungeonAuthKey = null;
		this._usingBuffItems.Clear();
		this._stageAuthKey = null;
		this._stageStartResult = null;
		this._networkObjects.Clear();
		this.c2914d5057076aa29b3e0332957e0875b.Clear();
		this._foundNetObjs.Clear();
	}
	/// <summary>
	/// Registers the object in both tables under its networkID, overwriting any entry already
	/// stored under that ID.
	/// </summary>
	public void SetMyPlayerIn(NetworkObject net)
	{
		this._networkObjects[net.networkID] = net;
		this._foundNetObjs[net.networkID] = net;
	}
	public void SendPlayerIn(Vector3 pos, Vector3 rotation, NetworkObject net = null)
	{
		// Uses Unity's object test, so a null or destroyed object is not registered, but the
		// packet is still sent.
		if (net)
		{
			this.SetMyPlayerIn(net);
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65542);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddFloat(rotation.x);
		zPacket.AddFloat(rotation.y);
		zPacket.AddFloat(rotation.z);
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, true);
	}
	/// <summary>
	/// Returns false without sending in single mode; otherwise it returns SendPacket's result. The
	/// target position is written before the current position, and speed comes last.
	/// </summary>
	public bool SendPlayerMove(Vector3 cur, Vector3 pos, float speed)
	{
		if (this.IsSingleMode())
		{
			return false;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65543);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddFloat(cur.x);
		zPacket.AddFloat(cur.y);
		zPacket.AddFloat(cur.z);
		zPacket.AddFloat(speed);
		zPacket.EndPacket(true);
		return base.SendPacket(zPacket, false);
	}
	public bool SendPlayerStop(Vector3 cur)
	{
		if (this.IsSingleMode())
		{
			return false;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65544);
		zPacket.AddFloat(cur.x);
		zPacket.AddFloat(cur.y);
		zPacket.AddFloat(cur.z);
		zPacket.EndPacket(true);
		return base.SendPacket(zPacket, false);
	}
	public void SendSkill(Vector3 pos, Vector3 rotation, int skillnum, int targetid)
	{
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65546);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddFloat(rotation.x);
		zPacket.AddFloat(rotation.y);
		zPacket.AddFloat(rotation.z);
		zPacket.AddInt(skillnum);
		// The single-target overload writes a count of 1 before the id, giving the same layout as
		// the array overload.
		int num = 1;
		zPacket.AddInt(num);
		zPacket.AddInt(targetid);
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, false);
	}
	public void SendSkill(Vector3 pos, Vector3 rotation, int skillnum, int count, int[] targetid)
	{
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65546);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddFloat(rotation.x);
		zPacket.AddFloat(rotation.y);
		zPacket.AddFloat(rotation.z);
		zPacket.AddInt(skillnum);
		zPacket.AddInt(count);
		// count alone drives the loop, so targetid must hold at least count ids.
		for (int i = 0; i < count; i++)
		{
			zPacket.AddInt(targetid[i]);
		}
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Carries only the protocol code and no fields.
	/// </summary>
	public void SendPlayerOut()
	{
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65545);
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Returns false without sending when this client is not the host, when uuid equals
	/// NUID.GetValue(cba15fea94bdb2bce870087d2d012ee6d), or in single mode.
	/// </summary>
	public bool SendComponentStop(ComponentType type, int uuid, Vector3 cur)
	{
		if (!this.isHost)
		{
			return false;
		}
		if (NUID.GetValue(this.cba15fea94bdb2bce870087d2d012ee6d) == uuid)
		{
			return false;
		}
		if (this.IsSingleMode())
		{
			return false;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65549);
		zPacket.AddInt((int)type);
		zPacket.AddInt(uuid);
		zPacket.AddFloat(cur.x);
		zPacket.AddFloat(cur.y);
		zPacket.AddFloat(cur.z);
		zPacket.EndPacket(true);
		return base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Uses the same three guards as SendComponentStop. The target position comes before the
	/// current one, and run is written last.
	/// </summary>
	public bool SendComponentMove(ComponentType type, int uuid, Vector3 cur, Vector3 pos, int run)
	{
		if (!this.isHost)
		{
			return false;
		}
		if (NUID.GetValue(this.cba15fea94bdb2bce870087d2d012ee6d) == uuid)
		{
			return false;
		}
		if (this.IsSingleMode())
		{
			return false;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65548);
		zPacket.AddInt((int)type);
		zPacket.AddInt(uuid);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddFloat(cur.x);
		zPacket.AddFloat(cur.y);
		zPacket.AddFloat(cur.z);
		zPacket.AddInt(run);
		zPacket.EndPacket(true);
		return base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Reads the world position and Euler rotation from obj's transform, so obj must not be null.
	/// state is written before the position, and monType and HP after the rotation.
	/// </summary>
	public void SendComponentIn(ComponentType type, int uuid, GameObject obj, int state = 0, int monType = 0, int HP = 0)
	{
		if (!this.isHost)
		{
			return;
		}
		if (this.IsSingleMode())
		{
			return;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65550);
		zPacket.AddInt((int)type);
		zPacket.AddInt(uuid);
		zPacket.AddInt(state);
		Transform transform = obj.transform;
		zPacket.AddFloat(transform.position.x);
		zPacket.AddFloat(transform.position.y);
		zPacket.AddFloat(transform.position.z);
		zPacket.AddFloat(transform.rotation.eulerAngles.x);
		zPacket.AddFloat(transform.rotation.eulerAngles.y);
		zPacket.AddFloat(transform.rotation.eulerAngles.z);
		zPacket.AddInt(monType);
		zPacket.AddInt(HP);
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Tells peers to remove the component and carries only its type and uuid.
	/// </summary>
	public void SendComponentOut(ComponentType type, int uuid)
	{
		if (!this.isHost)
		{
			return;
		}
		if (this.IsSingleMode())
		{
			return;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65551);
		zPacket.AddInt((int)type);
		zPacket.AddInt(uuid);
		zPacket.EndPacket(true);
		bool success = base.SendPacket(zPacket, false);
	}
	/// <summary>
	/// Host-only and skipped in single mode. After the position come dir, attackerid, skill,
	/// damage, hp and state as ints, in that order.
	/// </summary>
	public bool SendComponentDamage(ComponentType type, int uuid, Vector3 pos, int dir, int attackerid, int skill, int damage, int hp, int state)
	{
		if (!this.isHost)
		{
			return false;
		}
		if (this.IsSingleMode())
		{
			return false;
		}
		ZPacket zPacket = new ZPacket();
		zPacket.StartPacket(65552);
		zPacket.AddInt((int)type);
		zPacket.AddInt(uuid);
		zPacket.AddFloat(pos.x);
		zPacket.AddFloat(pos.y);
		zPacket.AddFloat(pos.z);
		zPacket.AddInt(dir);
		zPacket.AddInt(attackerid);
		zPacket.AddInt(skill);
		zPacket.AddInt(damage);
		zPacket.AddInt(hp);
		zPacket.AddInt(state);
		zPacket.EndPacket(true);
		return base.SendPacket(zPacket, false);
	}
}
