/*
 * Runs an intro lab sequence on the PlasmaFusion global object after login. Create attaches the
 * component (or reuses one) and flags the intro stage; CheckToPlayIntroLab later starts the
 * PlayScene coroutine on it. Both use the same loginResult and CheckToPlayIntroLabAfterLogin
 * checks. PlayScene hides the common UI bars, spawns character models under scene objects found by
 * name in Awake and SetupObjects, and runs talk sequences. When loginResult is not 0, it also
 * shows a character-creation UI and waits until the network reports the character sent and
 * loginResult reaches 0, polling every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroLabObject : MonoBehaviour
{
	private const int InvalidIndex = -1;
	private const int StageMapID = -2;

	/// <summary>
	/// Added in Awake on this same GameObject and reused for both talk sequences in PlayScene.
	/// </summary>
	private TalkSystem m_TalkSystem;
	/// <summary>
	/// Assigned by SetupObjects, so it stays null until PlayScene has called that; PlayScene hides
	/// it and passes it to the class-selection UI.
	/// </summary>
	private GameObject m_ObjEarthMasterRoot;
	/// <summary>
	/// Found by name in Awake; PlayScene parents loadingChar under it.
	/// </summary>
	private GameObject m_ObjController;
	/// <summary>
	/// Found by name in Awake; PlayScene parents joinChar under it.
	/// </summary>
	private GameObject m_ObjCharSlotRoot;
	/// <summary>
	/// Filled by SetupObjects with one character per IntroLabStage slot, eleven in all, and passed
	/// with the stage root to the class-selection UI.
	/// </summary>
	private List<GameObject> m_Chars = new List<GameObject>();


	//------------------------------------------------------------------------------
	static public bool Create()
	{
		// Both checks must pass. Since loginResult is 1 or 5 at this point,
		// CheckToPlayIntroLabAfterLogin can only succeed through its lastStage == 10 test.
		if( Network.Instance.loginResult == 1 ||
			Network.Instance.loginResult == 5	)
		{
			if( CheckToPlayIntroLabAfterLogin() == true )
			{
				// Reuses an existing component so repeated calls do not stack components.
				// AddComponent runs Awake immediately when the object is active, so the scene
				// lookups happen before Init.
				IntroLabObject introLabObj = PlasmaFusion.GetGlobalInstance().GetComponent<IntroLabObject>();
				if( introLabObj == null )
				{
					introLabObj = PlasmaFusion.GetGlobalInstance().gameObject.AddComponent<IntroLabObject>();
				}

				introLabObj.Init();

				return true;
			}
			else
			{
				return false;
			}
		}

		return false;
	}


	//------------------------------------------------------------------------------
	static public bool CheckToPlayIntroLab()
	{
		// Same checks as Create, but it never adds the component: it returns false unless Create
		// has already attached one.
		if( Network.Instance.loginResult == 1 ||
			Network.Instance.loginResult == 5	)
		{
			if( CheckToPlayIntroLabAfterLogin() == true )
			{
				PlasmaFusion inst = PlasmaFusion.GetGlobalInstance();
				if( inst != null )
				{
					IntroLabObject introLabObj = PlasmaFusion.GetGlobalInstance().GetComponent<IntroLabObject>();
					if( introLabObj != null )
					{
						introLabObj.StartScene();
						return true;
					}
				}
			}
		}

		return false;
	}


	//------------------------------------------------------------------------------
	static public bool CheckToPlayIntroLabAfterLogin()
	{
		// True whenever loginResult is 0, whatever the stage; otherwise only when the stored
		// lastStage is 10.
		if(	Network.Instance.loginResult == 0 ||
			Network.Instance.GetMyInfo().lastStage == 10	)
		{
			return true;
		}

		return false;
	}


	//------------------------------------------------------------------------------
	public void Init()
	{
		// Create calls this on every successful pass, after the component exists.
		PlasmaFusion.GetGlobalInstance().SetIntroStageObject( true );
	}


	//------------------------------------------------------------------------------
	public void StartScene()
	{
		// Each call starts a separate run of PlayScene; Unity stops the coroutine if this
		// GameObject is deactivated or destroyed.
		Coroutine c = StartCoroutine( PlayScene() );
	}


	//------------------------------------------------------------------------------
	private IEnumerator PlayScene()
	{
		// タイトルを消す
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().ShowTopBar( false );
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetVisibleTopBarBackButton( false );

		CommonUIBottomBtn.GetGlobalInstance().SetBtnVisibleAll( false,
										 false,
										 false,
										 false );

		// Stock character for the IntroLabCron slot; its uuid is set to 0 before the model is
		// built from it.
		Player player = MainManager.GetAnyPlayerInfo( 1,
													  3,
													  0,
													  0,
													  false,
													  null	);
		player.uuid = 0;


		// ロード画面の表示
		GameObject loadModel = null;
		Player loadPlayer;
		// With loginResult 0 the player's own character fills the load slot. Otherwise a stock
		// character is used, and the creation UI prefab is loaded for the branch below.
		if( Network.Instance.loginResult == 0 )
		{
			loadPlayer = Network.Instance.GetMyInfo();
		}
		else
		{
			// The intro jail stage's first player (IntroStageObject, another version, stays out of the build).
			loadPlayer = MainManager.GetAnyPlayerInfo( 12, 1, 0, 0, false, new int[] { 800 } );
			loadModel = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_CREATE_CHAR_UI, typeof(GameObject) ) as GameObject;
		}

		GameObject loadingChar = MainManager.CreateOtherPlayer( player,
																true,
																true,
																true,
																true	);
		// Needs Awake to have found IntroLabCron; GameObject.Find returns null for a missing
		// object, and this access would then throw.
		loadingChar.transform.parent = m_ObjController.transform;
		loadingChar.transform.localPosition = Vector3.zero;
		loadingChar.transform.localRotation = Quaternion.identity;
		// Both models get the four intro layers, which are looked up by name on each call.
		InventoryBox.SetLayer( loadingChar,
							   LayerMask.NameToLayer( "Intro" ),
							   LayerMask.NameToLayer( "Intro_Front" ),
							   LayerMask.NameToLayer( "IntroShadow" ),
							   LayerMask.NameToLayer( "IntroHalo" ) );

		// 選択キャラの表示
		GameObject joinChar = MainManager.CreateOtherPlayer( loadPlayer,
															 true,
															 true,
															 true,
															 true );
		joinChar.transform.parent = m_ObjCharSlotRoot.transform;
		joinChar.transform.localPosition = Vector3.zero;
		joinChar.transform.localRotation = Quaternion.identity;
		InventoryBox.SetLayer( joinChar,
							   LayerMask.NameToLayer( "Intro" ),
							   LayerMask.NameToLayer( "Intro_Front" ),
							   LayerMask.NameToLayer( "IntroShadow" ),
							   LayerMask.NameToLayer( "IntroHalo" ) );


		// Has to run before the next line, because it assigns m_ObjEarthMasterRoot and builds the
		// slot characters.
		SetupObjects();

		m_ObjEarthMasterRoot.SetActive( false );

		Dictionary<int, AbstractLogic> paramList = null;
		
		// No yield lies between the earlier loginResult check and this one, so this branch runs
		// exactly when loadModel was loaded.
		if( Network.Instance.loginResult != 0 )
		{
			TalkSystem.TalkData talkParam = new TalkSystem.TalkData( 10, paramList, null, null );
			m_TalkSystem.StartTalk( talkParam );

			ActionObject.SetActionResult ret = loadingChar.GetComponent<ActionObject>().SetAction( ActionIndex.STANDBY,
																								   false,
																								   false,
																								   0f,
																								   false,
																								   0.25f,
																								   null,
																								   0.1f,
																								   0f,
																								   0,
																								   null,
																								   0f );

			// Polls every 0.2 s with no timeout. Once the talk completes, the character starts
			// walking and gets one more second before the screens are swapped.
			while( true )
			{
				if( talkParam.completed == true )
				{
					ActionObject.SetActionResult ret2 = loadingChar.GetComponent<ActionObject>().SetAction( ActionIndex.WALK,
																											true,
																											false,
																											0f,
																											false,
																											0.25f,
																											null,
																											0.1f,
																											0f,
																											0,
																											null,
																											0f );
					yield return new WaitForSeconds( 1f );
					break;
				}

				yield return new WaitForSeconds( 0.2f );
			}

			//前の画面は消す
			loadingChar.SetActive(false);
			joinChar.SetActive(false);
			m_ObjEarthMasterRoot.SetActive(false);

			// キャラ作成用UIの表示
			GameObject createUI = GameObject.Instantiate(loadModel) as GameObject;
			// Offsets the UI 1000 units below the origin.
			createUI.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);

			NewCreateCharUIControl firstCharSelectUIControl = createUI.GetComponentInChildren<NewCreateCharUIControl>();
			firstCharSelectUIControl.ShowClassSelection(true, m_ObjEarthMasterRoot, m_Chars);

			// GetSelectedClass returns -1 until a class is picked, so the loop polls until the UI
			// reports another value.
			while (firstCharSelectUIControl.GetSelectedClass() == -1)
			{
				yield return new WaitForSeconds(0.2f);
			}

			//前の画面は消す
			m_ObjEarthMasterRoot.SetActive(false);
			loadingChar.SetActive(false);
			joinChar.SetActive(false);

			// Switches the lobby to character edit, closes class selection, then hands loadPlayer
			// and joinChar to the creation UI.
			AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().ShowScene(LobbyUIControl.SceneType.LOBBY_CHARACTER_EDIT, false, false);
			firstCharSelectUIControl.ShowClassSelection(false, m_ObjEarthMasterRoot, m_Chars);
			firstCharSelectUIControl.Init(loadPlayer, joinChar, true, true);

			// Two waits in order: first the create request must be sent, then loginResult must
			// reach 0. If it never does, the coroutine stays in the second loop.
			while (Network.Instance.IsCreateCharacterSent() == false)
			{
				yield return new WaitForSeconds(0.2f);
			}

			while (Network.Instance.loginResult != 0)
			{
				yield return new WaitForSeconds(0.2f);
			}

			AbstractSingleton<MainManager>.Instance.CheckOneMoreLogout();

			// The UI instance is destroyed only after login completes; joinChar is kept and gets
			// the intro layers back for the closing talk.
			GameObject.Destroy(createUI);
			
			InventoryBox.SetLayer(joinChar, LayerMask.NameToLayer("Intro"), LayerMask.NameToLayer("Intro_Front"), LayerMask.NameToLayer("IntroShadow"), LayerMask.NameToLayer("IntroHalo"));

			AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().ShowScene(LobbyUIControl.SceneType.LOBBY_MAIN, true, true);
		}

        // Reached on both paths; with loginResult 0 the scene goes straight from setup to this
        // walk and the second talk.
        ActionObject.SetActionResult ret3 = loadingChar.GetComponent<ActionObject>().SetAction(ActionIndex.WALK,
                                                                                                true,
                                                                                                false,
                                                                                                0f,
                                                                                                false,
                                                                                                0.25f,
                                                                                                null,
                                                                                                0.1f,
                                                                                                0f,
                                                                                                0,
                                                                                                null,
                                                                                                0f);

        TalkSystem.TalkData talkParam2 = new TalkSystem.TalkData(10, paramList, null, null);
        m_TalkSystem.StartTalk(talkParam2);

        // Same 0.2 s polling with no timeout, this time with no extra delay once the talk
        // completes.
        while (true)
        {
            if (talkParam2.completed == true)
            {
                break;
            }

            yield return new WaitForSeconds(0.2f);
        }

        ActionObject.SetActionResult ret4 = loadingChar.GetComponent<ActionObject>().SetAction(ActionIndex.WALK,
                                                                                        true,
                                                                                        false,
                                                                                        0f,
                                                                                        false,
                                                                                        0.25f,
                                                                                        null,
                                                                                        0.1f,
                                                                                        0f,
                                                                                        0,
                                                                                        null,
                                                                                        0f);

        // A final 3 s pause; the coroutine ends right after the map check.
        yield return new WaitForSeconds(3f);

        bool isMapEarth = NewEarthMap.IsUsingAtlantisEarthMap();

        yield break;
    }


	//------------------------------------------------------------------------------
	private void SetupObjects()
	{
		// Clearing first means m_Chars only holds the characters from the latest call if this runs
		// again.
		m_Chars.Clear();

		m_ObjEarthMasterRoot = GameObject.Find("IntroLabStage");
		// i takes 0, 4, …, 40, which is eleven slots from IntroLabStage0 to IntroLabStage40; the
		// same i is also the first argument to GetAnyPlayerInfo.
		for( int i=0;i<=40;i+=4 )
		{
			GameObject charSlot = GameObject.Find( "IntroLabStage" + i );
			GameObject player = MainManager.CreateOtherPlayer( MainManager.GetAnyPlayerInfo( i,
																							 2,
																							 0,
																							 0,
																							 false,
																							 null ),
															   false,
															   false,
															   false,
															   false );
			// Every slot name must exist in the scene; a null from GameObject.Find makes this line
			// throw.
			player.transform.parent = charSlot.transform;
			player.transform.localPosition = Vector3.zero;
			player.transform.localRotation = Quaternion.identity;
			player.transform.localScale = Vector3.one;
			m_Chars.Add( player );

			// Each character gets an InventoryCharRotate bound to Camera.main, with
			// click-to-rotate enabled.
			InventoryCharRotate invChar = player.AddComponent<InventoryCharRotate>();
			invChar.mainCamera = Camera.main;
			invChar.enabled = true;
			invChar.ClickToRotate( true );
		}
	}


	//------------------------------------------------------------------------------
	void Awake()
	{
		// Create's AddComponent triggers this before Init, so IntroLabCron and IntroLabLoad must
		// already exist in the scene then.
		m_TalkSystem = gameObject.AddComponent<TalkSystem>();
		m_ObjController = GameObject.Find("IntroLabCron");
		m_ObjCharSlotRoot = GameObject.Find( "IntroLabLoad" );
	}
	

	//------------------------------------------------------------------------------
	void Start()
	{
	}
	

	//------------------------------------------------------------------------------
	void Update()
	{
	}
}
