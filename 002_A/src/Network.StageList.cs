/*
 * Maps server result codes to localized message boxes, and keeps a per-stage score map up to date
 * by reloading stage lists area by area. StageListChanged marks an area as needing a reload. If a
 * load is already running, the area goes into a deferred set instead. LoadStageList sends one
 * request for each marked area and counts the replies still owed. NetworkStageInfoListResult
 * merges each reply into the shared map keyed by stage id. When the count reaches zero, it moves
 * deferred areas into the request set and passes the whole map to the stored callback. A separate
 * helper tests a direction vector against a range and a steepness limit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// サーバとのネットワーク通信管理クラス.
/// </summary>
public partial class Network : ZTCPPacket
{
    // ネットワーク接続中にエラーが起きた時の表示
    public static bool ShowNetworkErrorMessage(int result, bool afterLoadLevels = false)
    {
        // Each listed code picks its own localization key. Any code not listed falls through to
        // the final else, which shows a generic message.
        if (result == (int)NetworkResult.DATA_CORRUPT) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ErrorDataCorrupt"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.SERVICE_STOP) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ServiceStop"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.API_LEVEL_UP) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ApiLevelUp"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.TITLE_VERSION) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:TitleVersion"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.OPERATION_FAILED) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:OperationFailed"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.OPERATION_FINISHED) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:OperationFinished"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.INVALID_RIVAL_STAGE) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:InvalidRivalStage"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ALREADY_FINISHED_STAGE) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:AlreadyFinishedStage"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.RIVAL_ERROR) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:RivalError"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.BATTLE_SERIAL_ERROR) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:BattleSerialError"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.SERIAL_ERROR) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:SerialError"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.BATTLE_PROGRESSING) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:BattleProgressing"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ENERGY_LACK) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ErrorLackEnegy"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.COIN_LACK) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:LackCoin"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ITEM_LACK) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ErrorItemLack"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ITEM_FULL) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ErrorItemFull"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.EVIL_SOUL_LACK) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:LackEvilSoul"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.CHARACTER_LIST_FULL || result == (int)NetworkResult.CHARACTER_LIST_FULL_2) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:CharacterListFull") + "(" + result + ")", afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.CHARACTER_CANT_BE_SOLD) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:CantBeSoldCharacter"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.CHARACTER_NOT_EXIST) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:NotExistCharacter"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ENERGY_MAX) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:MaximumEnergy"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.ENERGY_CHARGING) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:EnergyNoFull"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.EVILSOUL_MAX) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:MaximumEvilSoul"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.EVILSOUL_CHARGING) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:EvilSoulNoFull"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.TOO_MANY_ITEMS) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:TooManyItem"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.GACHA_NOT_AVAILABLE) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:GachaNoAvailable"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.GACHA_COOLTIME) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:GachaCooltime"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.NOT_AVAILABLE_IN_BETA) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:NotAvailableInBeta"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.NO_MORE_CONTINUE) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:NoMoreContinue"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.DECK_MAX) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:DeckIsOver"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.PLAYER_LIST_FULL) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:PlayerListFull"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else if (result == (int)NetworkResult.INSTANCE_FULL) {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:InstanceFull"), afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        } else {
            // Unlisted codes get the default text with the numeric code appended, for example the
            // default message followed by "(" + result + ")".
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("Network:ErrorDefault") + "(" + result + ")", afterLoadLevels, CommonGUIControl.MessageBox.TOP_CENTER);
        }

        // Returns true for every code other than SUCCESS, so callers can treat the return as "an
        // error was shown".
        return (result != (int)NetworkResult.SUCCESS);
    }

    // ステージ情報を更新して通知
    private void CallbackForStageList()
    {
        // _stageListCallback stays null until a LoadStageList call passes a non-null handler, so
        // this can be a no-op.
        if (_stageListCallback != null)
        {
            _stageListCallback.Callback(_userStageDataMap);
        }
    }

	/// <summary>
	/// Stage ids with no map data are ignored. The two bool dictionaries act as sets keyed by area
	/// number, and the value written is always true.
	/// </summary>
	public void StageListChanged( int stage )
	{
		GameDB.Maps tData;
		if( !GameDB.Instance.GetData( stage, out tData ) )
			return;

		// While replies are still owed, the request set is being drained by
		// NetworkStageInfoListResult. The area is therefore parked in the deferred set and merged
		// back only after the round's last reply.
		if( _pendingStageListCount > 0 )
		{
			_deferredStageListAreas[tData.AreaNumber] = true;
			Logger.Instance.DE_LOG( "StageListChanged Begin:" + tData.AreaNumber );
		}
		else{
			_stageListRequestAreas[tData.AreaNumber] = true;
			Logger.Instance.DE_LOG( "StageListChanged Request:" + tData.AreaNumber );
		}
	}

    // ステージリスト読み込み
    public void LoadStageList(CallbackHandler callback)
    {
		// A null argument keeps the handler from an earlier call. This lets a reload notify
		// whoever registered last.
		if( callback != null )
			_stageListCallback = callback;

        // Only one round runs at a time. A call made during a load returns here without sending
        // anything. Its callback has already replaced the stored one, so that handler receives the
        // map when the running round finishes.
        if (_pendingStageListCount > 0) {
            Logger.Instance.DE_LOG("[LoadStageList] Only One!!");
            return;
        }

		// Replies are routed by method name to NetworkStageInfoListResult on this component's
		// gameObject.
		CallbackHandler tCallback = new CallbackHandler( gameObject, "NetworkStageInfoListResult", true );

		// With no marked areas, nothing is requested. The cached map is delivered through Invoke
		// with zero delay, which schedules the call rather than running it inside this method.
		if( _stageListRequestAreas.Count == 0 )
		{
			Logger.Instance.DE_LOG( "LoadStageList invoke" );
			Invoke( "CallbackForStageList", (float)0 );
			return;
		}

		// The count is set to the full number of areas before any request goes out. For example,
		// three marked areas give 3, and the callback fires only when the third reply brings it
		// back to 0.
		_pendingStageListCount = _stageListRequestAreas.Count;

		// Iterating a snapshot keeps the enumeration valid even if the request set is changed
		// while sending. Modifying a Dictionary during foreach would throw.
		Dictionary<int,bool> copy = new Dictionary<int, bool>(_stageListRequestAreas);
		foreach( KeyValuePair<int,bool> pair in copy ){
			SendStageInfoList( pair.Key, tCallback );
			Logger.Instance.DE_LOG( "LoadStageList : " + pair.Key );
		}
    }


    // ステージリスト取得結果
    public void NetworkStageInfoListResult(object value)
    {
		// Each reply lowers the count by one whichever area it belongs to. The final callback
		// depends on exactly one reply arriving per request sent.
		_pendingStageListCount -= 1;
        LobbyAreaStageListCommand.LobbyAreaStageListResult tResult = (LobbyAreaStageListCommand.LobbyAreaStageListResult)value;

		foreach (LobbyAreaStageListCommand.StageScoreData tScore in tResult.scoreList)
		{
			// Entries are overwritten by stage id. Stages missing from this reply keep whatever
			// scores were stored before.
			_userStageDataMap[tScore.stageid] = tScore;
		}

		Logger.Instance.DE_LOG( "Stage :: " + _pendingStageListCount +
		                      ", area : " + tResult.area +
		                      " count : " + tResult.scoreList.Count );

		// An area leaves the request set only when its reply arrives, so a later LoadStageList
		// requests it again until then.
		_stageListRequestAreas.Remove( tResult.area );

		// Areas flagged while requests were in flight are moved into the request set only after
		// the last reply of the round, so a change that arrives mid-load is reloaded on the next
		// LoadStageList instead of being lost.
		if( _pendingStageListCount == 0 && _deferredStageListAreas.Count > 0 ){
			// Values are copied as stored, which StageListChanged always sets to true.
			foreach( KeyValuePair<int,bool> pair in _deferredStageListAreas ){
				_stageListRequestAreas[pair.Key] = pair.Value;
			}
			_deferredStageListAreas.Clear();
		}

        // The callback gets the entire accumulated map once per round, not just the areas that
        // were reloaded.
        if (_pendingStageListCount == 0) {
            if (_stageListCallback != null)
            {
                _stageListCallback.Callback(_userStageDataMap);
            }
        }
    }

    // 方向と射程で攻撃可能かどうかチェック
    private bool CanAttackable(Vector3 dir, float range, out float distance, bool checkHeight = true)
    {
        // Distance is the full 3D length of dir, vertical part included, and is returned to the
        // caller whatever the result.
        distance = dir.magnitude;
        if (checkHeight)
        {
            float y = Mathf.Abs(dir.y);
            // y / distance is the sine of the angle between dir and the horizontal plane, and
            // 0.707 is about sin 45°. For dir (1,1,0) the ratio is 1/1.414 = 0.707, which is not
            // below the limit, so the check fails. For (2,1,0) the ratio is 1/2.236 = 0.447, which
            // passes if range exceeds 2.236. A zero vector gets float.MaxValue and so always
            // fails.
            float ratio = (distance > 0) ? (y / distance) : (float.MaxValue);    // 距離がゼロの場合
            return (ratio < 0.707f) && (distance < range);
        }
        else {
            // Without the height test only range matters. The comparison is strict, so a target at
            // exactly range distance is not attackable.
            return (distance < range);
        }
    }
}
