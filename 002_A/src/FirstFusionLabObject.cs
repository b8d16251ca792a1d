/*
 * Plays a scripted intro scene after login, but only when the player's last stage is BaseStage.RAB
 * and the static playThis flag is set. The static checks work on the component that sits on the
 * PlasmaFusion global instance. IsProcessing adds this component if it is missing and freezes the
 * fusion object, and CheckToPlayIntroLab then starts the scene coroutine on that same component.
 * The coroutine places two player models and plays three talks in order, changing effects between
 * them. It also waits for a fusion id, then leaves for the lobby and clears playThis.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;

using LitJson;

public class FirstFusionLabObject : MonoBehaviour
{
    /// <summary>
    /// Both checks need this flag to be true, and ToLobby sets it back to false when the scene
    /// ends.
    /// </summary>
    public static bool playThis = false;

    /// <summary>
    /// Returns the same answer as CheckToPlayIntroLabAfterLogin, but on true it also makes sure the
    /// component exists and freezes the fusion object.
    /// </summary>
    public static bool IsProcessing()
    {
        if (CheckToPlayIntroLabAfterLogin() == true)
        { // freezing
            FirstFusionLabObject fflo = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().GetComponent<FirstFusionLabObject>();

            if(fflo == null) {
                fflo = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().gameObject.AddComponent<FirstFusionLabObject>();
            }

            fflo.Freezing();

            return true;
        }
        return false;
    }

    //씬 시작
	public static bool CheckToPlayIntroLab()
	{
		if(CheckToPlayIntroLabAfterLogin() == true)
		{
			// GetComponent does not add the component, so it must already be present, for example
			// from an earlier IsProcessing call that returned true.
			FirstFusionLabObject fflo = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().GetComponent<FirstFusionLabObject>();
			fflo.StartScene();
			
			return true;
		}
		
		return false;
	}
	
	public static bool CheckToPlayIntroLabAfterLogin()
	{
		// Returns true only when loginResult is 1, lastStage equals BaseStage.RAB and playThis is
		// set; any other combination returns false.
		if(Network.Instance.loginResult == 1)
		{			
			if(Network.Instance.GetMyInfo().lastStage == (int)BaseStage.RAB && playThis == true)
			{
				return true;
			}
		}

		return false;
	}
    
    public void Freezing()
    {
        AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().SetFreezing(true);
    }

    public void StartScene()
    {
        Coroutine cor = StartCoroutine(PlayScene());
    }

    IEnumerator PlayScene()
    {
        //미니팝업 숨기기
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetActiveMiniPopupAll(false);
        AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetVisibleTopBarBackButton(false);
        AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance().SetBtnVisibleAll(false, false, false, true);

        //가데이터
        Player myPlayer = MainManager.GetAnyPlayerInfo(0, Network.Instance.GetMyInfo().playername, Network.Instance.GetMyInfo().userid, Network.Instance.GetMyInfo().level, false);

		// The uuid from the real player info is copied onto the player built from name, id and
		// level, so both models carry the same uuid.
		myPlayer.uuid = Network.Instance.GetMyInfo().uuid;
		
        Player player = Network.Instance.GetMyInfo();

        //Empire
        GameObject myPlayerObject = MainManager.CreateOtherPlayer(myPlayer, false, false,false, false);

        // playerlist is found in Awake, and the model sits at its local origin with no rotation.
        myPlayerObject.transform.parent = playerlist.transform;
        myPlayerObject.transform.localPosition = Vector3.zero;
        myPlayerObject.transform.localRotation = Quaternion.identity;

		myPlayerObject.GetComponent<InventoryBox>().SetPC(myPlayer);

        //Lab
        GameObject selectedPlayerObject = MainManager.CreateOtherPlayer(player, false, false,false, false);

        selectedPlayerObject.transform.parent = playerlist1.transform;
        selectedPlayerObject.transform.localPosition = Vector3.zero;
        selectedPlayerObject.transform.localRotation = Quaternion.identity;

		selectedPlayerObject.GetComponent<InventoryBox>().SetPC(player);

		yield return new WaitForSeconds(1.5f);

        Dictionary<int, AbstractLogic> logicList = null;

        //이펙트 Start
        myPlayerObject.GetComponent<ActionObject>().SetAction(ActionIndex.IDLE, false, false, 0.01f, false, 1.0f, null, 1.0f, 0.0f, 0, null);
        
        //전범위 대사 시전~~
        TalkSystem.TalkData data = new TalkSystem.TalkData(90001, logicList, null, null);
        
        talkSystem.StartTalk(data);
        
        // The loop ends only once data.completed turns true, and it checks every 0.1 seconds.
        while(data.completed == false)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // 이펙트 Off
        myPlayerObject.GetComponent<ActionObject>().SetAction(ActionIndex.SELECT_GOOD, false, false, 0.01f, false, 1.0f, null, 1.0f, 0.0f, 0, null);

        // 퓨전 정보 대기
        while (player.fusion_id == 0)
        {
            // Checks once per frame with no time limit, so the scene waits here until fusion_id
            // becomes non-zero.
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        PlasmaFusion @PF = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
        // The fusion object is frozen again once the fusion id has arrived, followed by a 3-second
        // hold before the next effect.
        PF.SetFreezing(true);

        yield return new WaitForSeconds(3.0f);

        // 이펙트
        myPlayerObject.GetComponent<ActionObject>().SetAction(ActionIndex.SELECT_GOOD, false, false, 0.01f, false, 1.0f, null, 1.0f, 0.0f, 0, null);


        yield return new WaitForSeconds(3.0f);

        // 이펙트 Off
        myPlayerObject.GetComponent<ActionObject>().SetAction(ActionIndex.IDLE, false, false, 0.01f, false, 1.0f, null, 1.0f, 0.0f, 0, null);

        // The data variable is reassigned, so the next loop watches the new talk and not the
        // finished one.
        data = new TalkSystem.TalkData(90002, logicList, null, null);
        talkSystem.StartTalk(data);

        while(data.completed == false)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Always true here, so talk 90003 always plays.
        bool hasNextTalk = true;

        if (hasNextTalk)
        {
            data = new TalkSystem.TalkData(90003, logicList, null, null);
            talkSystem.StartTalk(data);

            while(data.completed == false)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        // All action effects stop before the final SELECT_SPECIAL action and before the looping
        // sound ends.
        MainManager.Instance.StopAllActionEffect();

        // 이펙트 Off
        myPlayerObject.GetComponent<ActionObject>().SetAction(ActionIndex.SELECT_SPECIAL, false, false, 0.01f, false, 1.0f, null, 1.0f, 0.0f, 0, null);

        @PF.StopEffectSoundLoop();

        // If patching is already done it leaves at once; otherwise it shows the loading tip and
        // ToLobby runs by name through the callback when patching finishes.
        if (AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished())
        {
            ToLobby(false);
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowLoadingTip(true);
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingProgress(GameDB.GetLocalizedString("PatchWaiting"));

            AbstractSingleton<ResourceManager>.Instance.CheckInitScenePatchFinished(new CallbackHandler(this.gameObject, "ToLobby", false));
        }
    }

    void ToLobby(object data)
    {
        Logger.Instance.DE_LOG("ToLobby");

        // Clearing playThis first means later calls to the check methods return false; the data
        // argument is not read.
        playThis = false;

		Network.Instance.ParseLoginPacket();
		AbstractSingleton<MainManager>.Instance.LoadLobbyScene(false);
	}

    TalkSystem talkSystem;

    GameObject playerlist;
    GameObject playerlist1;

    void Awake()
    {
        // The TalkSystem is added at wake time, so PlayScene can start talks through this field.
        talkSystem = gameObject.AddComponent< TalkSystem>();

        // Both spots are looked up by name once; PlayScene parents the Empire model to ActorSpot
        // and the Lab model to ActorSpot1.
        playerlist = GameObject.Find("ActorSpot");
        playerlist1 = GameObject.Find("ActorSpot1");
    }

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {



    }
}
