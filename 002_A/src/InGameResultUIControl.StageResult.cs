/*
 * Builds the end-of-stage result screen from the current stage's mode flags (PvP, boss, Arutega)
 * and this object's shared state: m_bDead, the client and server player lists, the coin result and
 * the achieved-mission list. It turns child objects of the result panel on or off. It then
 * staggers their tweens using a running delay, reDelay. Some tweens call back into this object by
 * method name when they finish. It ends by setting the rank display and checking a one-time
 * near-clear reward for map ids up to 792.
 */
using UnityEngine;
using System.Linq;

public partial class InGameResultUIControl : MonoBehaviour {
	
	public void ShowStageResult() {
		
		StageObject pVars = AbstractSingleton<MainManager>.Instance.stageObject;
		
		bool bPvP 		= pVars.getMissionPvP();
		bool bBoss 		= pVars.getMissionBoss();
		bool bArutega 	= pVars.getArutega();
		
		//------<Show Result UI>-----
		ui_result.SetActive(MainManager.showClearResult != 0);

        // FindChild returns null for a missing child, so every path looked up here must exist in
        // the prefab, or the .gameObject access throws.
        GameObject tagRet = ui_result.transform.FindChild("Result").gameObject; // 정상 처리 또는 패배.
        
		tagRet.SetActive(true);
        
		
		// Only a non-host client computes this, and only when it has a client list; otherwise it
		// stays false.
		bool bCheckDead = false;
		
		if( Network.Instance.isHost == false && null != m_listPlayerClient ) {
			int cFind = 0;
			foreach( Player pc in m_listPlayerClient ) {
				if( pc.byState == CONSTANTS.PLAYER_WAIT || pc.byState == CONSTANTS.PLAYER_DIE ) {
					++cFind;
				}
				
				// Becomes true once the waiting-or-dead count reaches Count - 1. With 3 clients,
				// two such players are enough. With a single client the threshold is 0, so it is
				// true on the first pass whatever that player's state. An empty list never enters
				// the loop.
				if( cFind >= m_listPlayerClient.Count - 1) {
					bCheckDead = true;
					break;
				}
			}
		}

        bool BoolInEvent = false; // 이벤트 던전 참여 했나?
        // The flag is only raised while the network has not finished. It is true for an Arutega
        // stage or a wipe-out mission.
        if (false == pVars.getIsFinishNetwork())
        {
            BoolInEvent = pVars.getArutega();
            bool bWipeOut = pVars.getMissionWipeOut();
            BoolInEvent = BoolInEvent || bWipeOut;
        }

        //------Set Ablility------
        tagRet.transform.FindChild("Particle").gameObject.SetActive(
            false == bPvP && false == bArutega && m_bDead == true && BoolInEvent == false);  // 쓰러짐 표시

        // The defeat banner needs a non-PvP, non-Arutega stage, a client that saw all other
        // players down, and no event dungeon.
        tagRet.transform.FindChild("ResultDefeated").gameObject.SetActive(
            (false == bPvP && (false == bArutega) && bCheckDead == true && BoolInEvent == false));

        // The two victory objects are split by mode: ResultVictory for plain stages,
        // Result_Victory for PvP.
        tagRet.transform.FindChild("ResultVictory").gameObject.SetActive(
            false == bPvP && false == bArutega && false == bBoss);

		tagRet.transform.FindChild("Result_Victory").gameObject.SetActive(bPvP);
		
		//common
		if( bBoss || bPvP || bArutega ) {
			// In boss, PvP or Arutega stages the next-stage button is only offered when the local
			// player is not dead.
			ShowNextStageButton( m_bDead == false );
		}
		
		if( bBoss ) {
			// Banner and title start at opposite x offsets (+500 and -500) before any later
			// motion.
			m_objBossKillBackBanner.transform.localPosition = new Vector3(500f, 0f, 50f);
			m_objBossKillTitle.transform.localPosition 		= new Vector3(-500f, 0f, 60f);
			
			// Exactly one of the kill and killed objects is shown, chosen by m_bDead.
			m_objBossKill.SetActive( m_bDead == false );
			m_objBossKilled.SetActive( m_bDead == true );
		}
		
		// reDelay is doubled repeatedly below. On a plain stage with star success it goes 0.1 →
		// 0.2 → 0.4, the timer tween starts at 0.4, and then it becomes 0.8.
		float reDelay = 0.1f;	// Animation Delay Time
		
		bool bSuccess = false;
		
		//------Star------
		if( bBoss == false && bArutega == false && bPvP == false ) {
            tagRet.transform.FindChild("Timer").GetComponent<UIMultiProgressBar>().Setting();
			
			// The boolean result of AddStarComp decides whether the following delays are doubled.
			bSuccess = AddStarComp(0, 3, tagRet.transform.FindChild("Star"), reDelay);
			
			if (bSuccess)
				reDelay += reDelay;
		} 
		
		// The doubling occurs for every non-boss stage, whether or not stars were shown.
		if( bBoss == false ) {
			reDelay += reDelay;
		}
		
		//------Time------
		if(false == (bArutega || bPvP)) {
			
			TweenPosition tp_Time = AddPositionComp(tagRet.transform.FindChild("Timer").gameObject,
				new Vector3(122f, 650f, 51f) ,
				new Vector3(122f, 562f, 51f),
				"QuestProcessIn",
				reDelay);
			
			if (bSuccess)	// 성공
				reDelay += reDelay;
		}
		
		// Resetting here means the star and timer doubling only affects those two tweens. Every
		// later element starts counting from zero.
		reDelay = 0.0f;	// Animation Delay Time
		
		//------Item Box------
		if (false == (bArutega || bBoss || bPvP))
		{
			// Item-open state is reset before the box slides in, so OpenAnimOnTween starts from a
			// fresh state.
			ResetItemOpen();
			
			TweenPosition tpos =
				AddPositionComp(
					tagRet.transform.FindChild("ItemBox").gameObject,
					new Vector3(-500f, 380f, 52f),
					new Vector3( 140f, 150f, 52f),
					"QuestProcessIn",
					reDelay);
			
			// When the tween finishes, the receiver gets OpenAnimOnTween as a message by name, so
			// renaming that method silently breaks the chain.
			tpos.eventReceiver 		= gameObject;
			tpos.callWhenFinished 	= "OpenAnimOnTween";
			
			// reDelay is still 0 here, so doubling leaves it at 0.
			reDelay += reDelay;
		}
		
		//------Pvp result------
		if (bPvP && m_bDead == true) 
		{
			// A PvP defeat reuses the ResultDefeated object. It fades in over 0.4 s while rising
			// from 200 units below its current local position to that position.
			GameObject tagPvPResult = tagRet.transform.FindChild("ResultDefeated").gameObject; 
			
			TweenAlpha ta = 
				AddAlphaComp(
					tagPvPResult,
					0f, 1f, 0.4f, reDelay);
			
			AddPositionComp(
				tagPvPResult,
				new Vector3(
					tagPvPResult.transform.localPosition.x,
					tagPvPResult.transform.localPosition.y-200 , 
					tagPvPResult.transform.localPosition.z),
				new Vector3(
					tagPvPResult.transform.localPosition.x, 
					tagPvPResult.transform.localPosition.y, 
					tagPvPResult.transform.localPosition.z),
				"QuestProcessIn", reDelay);
		}
		
		//**next delay
		reDelay += 0.2f;
		
		// tp holds whichever position tween was created last, so that its finish callback can be
		// set.
		TweenPosition tp;
		
		//------coin setting---
		if(bBoss == true && m_kCoinResult != null ) {
			
			//first
			GameObject gameObj = null;
			
			gameObj = ui_result.transform.FindChild("Label_Coin_Get").gameObject;
			
			// For a boss stage this puts the coin tweens at 0.5 s: 0.2 from the step above plus
			// 0.3.
			reDelay += 0.3f;

            TweenAlpha taWin = AddAlphaComp(gameObj,
                5.0f, 0.01f, 0.5f, reDelay);
			
			tp = AddPositionComp(gameObj,
                new Vector3(63.27289f, 650f, 52f),
                new Vector3(63.27289f, 360f, 52f),
                "QuestProcessIn", reDelay);

            // The label shows the a3 value of the coin result followed by a localized suffix.
            tagRet.transform.FindChild("Label_Coin_Get2").GetComponent<UILabel>().text = m_kCoinResult.a3 + GameDB.GetLocalizedString("IDS_H2762");
            TweenAlpha taAllKill = AddAlphaComp(tagRet.transform.FindChild("Label_Coin_Get2").gameObject,
                5.0f, 0.01f, 0.5f, reDelay);
            AddPositionComp(tagRet.transform.FindChild("Label_Coin_Get2").gameObject,
                new Vector3(63.27289f, 560f, 52f), new Vector3(63.27289f, 310f, 52f),
                "QuestProcessIn", reDelay);

            //------click------
            gameObj = ui_result.transform.FindChild(
				"QuestProcessClick").gameObject;
			
			// The click label's text is emptied, but its tween is still needed because its finish
			// triggers OpenFireOnTween.
			gameObj.GetComponent<UILabel>().text = ""; // 이 부분은 사용 안함으로 변경..

            TweenAlpha taKill = AddAlphaComp(gameObj,
                0f, 1f, 0.5f, reDelay);

            tp = AddPositionComp(gameObj,
                    new Vector3(211.2729f, 650f, 52f),
                    new Vector3(211.2729f, 550f, 52f),
                    "QuestProcessIn", reDelay);

            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "OpenFireOnTween";

            // Doubling here takes the boss trace from 0.5 to 1.0 s for the next panel.
            reDelay += reDelay;
		}
		
		
		//------Player info------
        if (bPvP == false) { // PvP모드에서는 굳이 내용 출력하지 않음.
            GameObject tagGetExp;

            tagGetExp = ui_result.transform.FindChild("battle_exp_get").gameObject;

            TweenAlpha ta = AddAlphaComp(tagGetExp, 0f, 1f, 0.5f, reDelay);

            tp = AddPositionComp(tagGetExp,
                new Vector3(63.27289f, 650f, 52f) , new Vector3(63.27289f, 564f, 52f),
                CONSTANTS.TWEEN_TYPE_IN, reDelay);

            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "OpenNetTween";

            reDelay += 0.3f;
        }
        
        // Boss인 경우
        if (bBoss == true && m_lisyMissionAchieved != null && m_lisyMissionAchieved.Count > 0)
        {

            GameObject query = null;

            // Achieved missions are only shown for boss stages with a non-empty list. The panel
            // also calls OpenNetTween when it finishes.
            query = ui_result.transform.FindChild("resurrection_mission").gameObject;

            TweenAlpha ta = AddAlphaComp(query, 0f, 1f, 0.5f, reDelay);

            tp = AddPositionComp(query,
                new Vector3(63.27289f, 650f, 52f),
                new Vector3(63.27289f, 406f, 52f),
                CONSTANTS.TWEEN_TYPE_IN, reDelay);

            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "OpenNetTween";


            // The number of scene Transforms whose name contains Label_Main_Kill sets how many
            // labels are filled. Indices beyond 3 fall outside the switch and are ignored.
            var paramEnumerator = from o in GameObject.FindObjectsOfType<Transform>()
                                  where o.name.Contains("Label_Main_Kill")
                                  select o;

            int iKillBossCount = paramEnumerator.ToArray().Length;
            for (int i = 0; i < iKillBossCount; ++i)
            {
                switch(i)
                {
                    case 0:
                    // Each label first gets its localized text. If the matching mission id is in
                    // the achieved list, the text is reset with an NGUI color prefix. The pairs
                    // are label 1 → 4, label 2 → 3, label 3 → 5 and label 4 → 6. A missing exact
                    // name makes FirstOrDefault return null and the call throw.
                    GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill1").FirstOrDefault().
                        GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2800");

                    if (m_lisyMissionAchieved.Contains(4) == true)
                    {
                        GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill1").FirstOrDefault().
                            GetComponent<UILabel>().text = string.Format("[DE4C4C]{0}", GameDB.GetLocalizedString("IDS_H2800"));
                    }

                    break;

                    case 1:
                        GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill2").FirstOrDefault().
                            GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2799");

                        if(m_lisyMissionAchieved.Contains(3) == true)
                        {
                            GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill2").FirstOrDefault().
                                GetComponent<UILabel>().text = string.Format("[DE4C4C]{0}", GameDB.GetLocalizedString("IDS_H2799"));
                        }

                        break;

                    case 2:
                    GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill3").FirstOrDefault().
                        GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2799_1");

                    if (m_lisyMissionAchieved.Contains(5) == true)
                    {
                        GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill3").FirstOrDefault().
                            GetComponent<UILabel>().text = string.Format("[DE4C4C]{0}", GameDB.GetLocalizedString("IDS_H2799_1"));
                    }

                    break;

                    case 3:
                        GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill4").FirstOrDefault().
                            GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2799_2");

                        if (m_lisyMissionAchieved.Contains(6) == true)
                        {
                            GameObject.FindObjectsOfType<Transform>().Where((t) => t.name == "Label_Main_Kill4").FirstOrDefault().
                                GetComponent<UILabel>().text = string.Format("[DE4C4C]{0}", GameDB.GetLocalizedString("IDS_H2799_2"));
                        }

                        break;
                }
            }

            // In the boss trace, the missions start at 1.3 s and the wait label ends up at 1.7 s.
            reDelay += 0.4f;
        }
		
		UnityEngine.GameObject objResultWait = ui_result_wait.transform.FindChild("QuestResultWait").gameObject;  // '결과를 서버와 통신중....'
		
		// The loading and wait screens both get the same localized waiting text.
		ui_result_loading.transform.FindChild("QuestResultWait").GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2755");
		ui_result_wait.transform.FindChild("QuestResultWait").GetComponent<UILabel>().text = GameDB.GetLocalizedString("IDS_H2755");
		
		// Drop-probability info on the wait screen is shown only when GameLinker is 0.
		ui_result_wait.transform.FindChild("DropProb_Info").gameObject.SetActive(MainManager.GameLinker == 0);
		
		if (bArutega)
		{
			// This hides a different object, the DropProb_Info under QuestResultWait, rather than
			// the one toggled just above.
			objResultWait.transform.FindChild("DropProb_Info").gameObject.SetActive(false); // 아루테가는 드랍확률 찍지 않는다.
		}
		
		// The alpha tween is reused if present and added otherwise. Its start delay is the
		// accumulated reDelay, so the wait label fades in over 1 s after all earlier tweens have
		// started.
		UI_TweenAlpha ta_res_wait = objResultWait.GetComponent<UI_TweenAlpha>();
		if (null == ta_res_wait)
		{
			ta_res_wait = objResultWait.AddComponent<UI_TweenAlpha>();
		}
		ta_res_wait.from		= 0f;
		ta_res_wait.to			= 1f;
		ta_res_wait.duration	= 1f;
		ta_res_wait.startDelay 	= reDelay;
		ta_res_wait.Restart();
		
		
		//문자 동기화
		if ( InGameTalkControl.currentScnDialogue == 0 || InGameTalkControl.currentScnDialogue == 1 )
		{
			// Stays false unless a partner scene dialogue is triggered. If none is,
			// NextShowDialogue runs instead.
			bool bCheckSceneDialogue =  false;
			
		    if ( null != m_listPlayerServer )
			{
				
				// Partner dialogue is only checked with more than one server player. The loop
				// stops at the first player class that triggers one.
				if ( 1 < m_listPlayerServer.Count) // Client가 하나이상일때만..
				{
					
	     			foreach( Player pc in m_listPlayerServer )
					{
						bCheckSceneDialogue = SceneDialogue.CheckAfterPlayByMapForPartner(this, pc.byClass);
						
						if( bCheckSceneDialogue == true )
						{
							break;
						}
					}
				}
			}
		
			if(false == bCheckSceneDialogue) NextShowDialogue();
				
		}
		// The ranks are set on every call, independent of stage mode.
		SetRankMe();
        SetRankMyFriend();

        if (AbstractSingleton<MainManager>.Instance.stageObject != null)
		{
			int iMapId = AbstractSingleton<MainManager>.Instance.stageObject.mapID;

			// Only map ids up to 792 take part in the near-clear reward.
			if(iMapId <= 792){	
				// Once the check passes, the map is marked through Preference and
				// m_bRewardGettingNear is raised before the item is shown.
				if(Preference.GettingNearClearReward(iMapId)){
					Preference.SetRewardGettingNearClear(iMapId);
					
					m_bRewardGettingNear = true;

                    GameObject gameObj = null;

                    bool bCoinResult = AbstractSingleton<MainManager>.Instance.stageObject.getMissionBoss();

                    // The reward popup is anchored on the ItemBox object and receives the stage's
                    // boss flag.
                    gameObj = MainManager.AbstractMainManager.currSceneManager.ShowGetItem(UIController.getController().BgCamera,
                        ui_result.transform.FindChild("ItemBox").gameObject, bCoinResult);
                }
			}
		}
	}
}
