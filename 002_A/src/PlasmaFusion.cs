/*
 * Runs the lab scene: the fusion body, the five doctor slots with their name tags and retention
 * widgets, the lab camera's scene clips, the blur behind overlay GUIs and taps in the HOME scene.
 * Awake must run before anything else, because it fills the slot, tag and retention dictionaries
 * that every later method reads. MoveScene changes currentScene, plays a clip on labCamera and
 * schedules the moved callback, but it is refused while a BlurScene clip is held in
 * m_SceneAnimState, so StopSceneBlur has to clear it first. GUIShown and GUIHidden switch touch
 * and start the BlurBody coroutine, and SetFusionInfo swaps the body and re-initialises each
 * doctor slot from GameDB data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class PlasmaFusion : AbstractGlobalInstance<PlasmaFusion>
{
	/// <summary>
	/// En2AnimName maps NONE and the four lobby swipe scenes to no camera clip: it logs an error
	/// and returns null, so those scenes move no camera.
	/// </summary>
	public enum SceneType
	{
		NONE = 0,
		LAB,
		HOME,
		EARTH,
		ZOOMIN_CHAR,
		ZOOMOUT_CHAR,
		HOME_TALK,
		LAB_TALK,
		PC_CREATION,
		ZOOMIN_CHAR2,
		ZOOMOUT_CHAR2,
		ZOOMIN_CHAR3,
		ZOOMOUT_CHAR3,
		// the lobby's scenes that a swipe moves between
		BATTLE,
		PREP,
		BUY_MONITOR,
		MAKE_MONITOR,
	}

	/// <summary>
	/// StartCoroutine by method name passes only one object argument, so BlurBody's target,
	/// destination and duration travel together in this holder.
	/// </summary>
	private sealed class BlurParam
	{
		public Blur blurEffector;
		public float dest;
		public float duration;

		public BlurParam(Blur blurEffector, float dest, float duration)
		{
			this.blurEffector = blurEffector;
			this.dest = dest;
			this.duration = duration;
		}
	}

	private const string ANIM_IDLE = "plasma_idle";

	private const float DEFAULT_BODY_SCALE = 0.4f;
	
	private const string ANIM_FUSIONIN = "FusionIn"; 

	private const string ANIM_BLURBODY = "BlurBody"; 
	
	/// <summary>
	/// Holds the fusion data last applied by SetFusionInfo. CheckFusionIDAndDibs compares it with
	/// the player's fusion_id, and SetDoctorId edits its doctor entries in place.
	/// </summary>
	private CFusionData m_FusionData;

	private AppearanceObject m_BodyModel;

	private InventoryBox m_InventoryBox;

	/// <summary>
	/// Filled in Awake from five named scene objects. SetFusionInfo, GetDoctorObject and
	/// CheckFusionIDAndDibs2 look doctors up here by their GameDB Position.
	/// </summary>
	private Dictionary<int, Doctor> m_DoctorList = new Dictionary<int, Doctor>();

	public  GameObject  labCamera;
	private PlasmaFusionUIControl   m_fusionUI = null;

	private bool m_EnabledTouch = A._52(133124) != 0;

	public SceneType currentScene = SceneType.NONE;

	private CallbackHandler m_SceneMovedCallback = null;

	/// <summary>
	/// SetFusionInfo does nothing while this is false, and MoveScene starts the fusion loop sound
	/// only while it is true. HideFusion sets it.
	/// </summary>
	private bool m_Enabled = A._52(133128) != 0;

	/// <summary>
	/// Uses the same keys as the tag_positions table in Awake. The key set must be distinct,
	/// because Dictionary.Add throws on a duplicate key.
	/// </summary>
	private Dictionary<int, PlasmaDoctorNameTag>	m_dicDoctorNameTag = new Dictionary<int, PlasmaDoctorNameTag>();

	private Dictionary<int, PlasmaDoctorRetention>	m_dicRetention = new Dictionary<int, PlasmaDoctorRetention>();

	private GameObject		m_inGameUITransform;

	/// <summary>
	/// True after SetHideUI(true). While it is set, ShowDoctorNameTag and HideDoctorNameTag leave
	/// the retention widgets where SetHideUI moved them.
	/// </summary>
	private bool m_DCTagEnabled = false;

	/// <summary>
	/// Non-null only between BlurScene and StopSceneBlur. SetTimeSceneBlur scrubs this state, and
	/// MoveScene refuses to run while it is set.
	/// </summary>
	private AnimationState					m_SceneAnimState = null;
	private int								m_SelectedDoctorID;
	private int								m_SelectedWorkDoctorID;

	/// <summary>
	/// Recorded on mouse-button down in CheckTouch and compared on button up to tell a tap from a
	/// drag.
	/// </summary>
	private Vector3							m_TouchStartPos;

	private void Awake()
	{
		bool run = StageObject.CheckEditorPlay();

		// The repository has to be handed to ResourceManager before the prefab loads further down
		// in this method.
		if (MainManager.Instance.IsUnitilizedResourceRepository())
		{
			ResourceRepository resourceRepo = AbstractGlobalInstance<ResourceRepository>.GetGlobalInstance();
			ResourceManager.Instance.SetResourceRepository(resourceRepo);
		}

		m_BodyModel = gameObject.AddComponent<AppearanceObject>();

		m_InventoryBox = gameObject.AddComponent<InventoryBox>();

		//MEMO:별 의도 없이 순서대로 Add

		m_DoctorList[A._52(132476)] = GameObject.Find(Bleu._10(172482)).GetComponent<Doctor>();
		m_DoctorList[A._52(132480)] = GameObject.Find(Bleu._10(172501)).GetComponent<Doctor>();
		m_DoctorList[A._52(132484)] = GameObject.Find(Bleu._10(172520)).GetComponent<Doctor>();
		m_DoctorList[A._52(132488)] = GameObject.Find(Bleu._10(172539)).GetComponent<Doctor>();
		m_DoctorList[A._52(132492)] = GameObject.Find(Bleu._10(172558)).GetComponent<Doctor>();

		// Fusion UI prefab, instantiated once, then placed and named.
		GameObject res_prefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_FUSION_UI, typeof(GameObject), A._52(132496) != 0, null) as GameObject;

		GameObject newObj = Instantiate(res_prefab) as GameObject;

		newObj.transform.localPosition = new Vector3(A._186(132500), A._186(132504), A._186(132508));

		newObj.name = Bleu._10(74660);

		GameObject namtagPrefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_DOCTOR_NAME_TAG, typeof(GameObject), A._52(132512) != 0, null) as GameObject;
		// Every name tag and retention widget is parented under this object. GameObject.Find
		// returns null when no object has the name.
		m_inGameUITransform = GameObject.Find(Bleu._10(172577));

		Transform tag_parent = m_inGameUITransform.transform;
		Dictionary<int, Vector3> tag_positions = new Dictionary<int, Vector3>();
		tag_positions.Add(A._52(132516), new Vector3(A._186(132520), A._186(132524), A._186(132528)));
		tag_positions.Add(A._52(132532), new Vector3(A._186(132536), A._186(132540), A._186(132544)));
		tag_positions.Add(A._52(132548), new Vector3(A._186(132552), A._186(132556), A._186(132560)));
		tag_positions.Add(A._52(132564), new Vector3(A._186(132568), A._186(132572), A._186(132576)));
		tag_positions.Add(A._52(132580), new Vector3(A._186(132584), A._186(132588), A._186(132592)));

		// One name tag per slot key, created inactive. The tags are later reached through
		// m_dicDoctorNameTag by the same key.
		foreach (KeyValuePair<int, Vector3> item in tag_positions)
		{
			GameObject obj = Instantiate(namtagPrefab) as GameObject;
			obj.transform.parent = tag_parent;
			// Assigning transform.parent keeps the world scale, so the scale and local position
			// are reset afterwards to sit correctly under the UI parent.
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = item.Value;
			m_dicDoctorNameTag.Add(item.Key, obj.GetComponent<PlasmaDoctorNameTag>());
			obj.SetActive(A._52(132596) != 0);
		}

		GameObject lifeTimePrefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_DOCTOR_RETENTION, typeof(GameObject), A._52(132600) != 0, null) as GameObject;
		Dictionary<int, Vector3> lifetime_positions = new Dictionary<int, Vector3>();
		lifetime_positions.Add(A._52(132604), new Vector3(A._186(132608), A._186(132612), A._186(132616)));
		lifetime_positions.Add(A._52(132620), new Vector3(A._186(132624), A._186(132628), A._186(132632)));
		lifetime_positions.Add(A._52(132636), new Vector3(A._186(132640), A._186(132644), A._186(132648)));
		lifetime_positions.Add(A._52(132652), new Vector3(A._186(132656), A._186(132660), A._186(132664)));
		lifetime_positions.Add(A._52(132668), new Vector3(A._186(132672), A._186(132676), A._186(132680)));
		// Builds the same kind of table for the retention widgets: one per slot, created under the
		// same parent and then deactivated.
		foreach (KeyValuePair<int, Vector3> item in lifetime_positions)
		{
			GameObject obj = Instantiate(lifeTimePrefab) as GameObject;
			obj.transform.parent = tag_parent;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = item.Value;
			m_dicRetention.Add(item.Key, obj.GetComponent<PlasmaDoctorRetention>());
			obj.SetActive(A._52(132684) != 0);

		}

		// CheckTouch raycasts with a layer mask, so this layer decides whether the fusion body's
		// collider can be hit by a tap.
		gameObject.layer = A._52(132688);

		m_fusionUI = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();

		if (audio != null)
			audio.volume = A._186(132692);
	}

	public void EnableTouch(bool on)
	{
		// Turning touch on is refused while the fusion UI is shown. Turning it off always applies,
		// to this object and to every tag and retention widget.
		if (on == true && m_fusionUI.fusionUIShown)
			return;
		
		m_EnabledTouch = on;

		foreach (var doctor in m_dicDoctorNameTag)
		{
			doctor.Value.EnableTouch(on);
		}

		foreach (var doctor in m_dicRetention)
		{
			doctor.Value.EnableTouch(on);
		}
	}

	public void SetHideUI(bool hide)
	{
		m_DCTagEnabled = hide;
		// Touch follows the flag's comparison with a fixed value. Only hiding moves the retention
		// widgets, to InGameUIControl.UI_HIDE_POS; showing does not move them back here.
		EnableTouch((m_DCTagEnabled ? 1 : 0) == A._52(132696));

		if (hide)
		{
			foreach (var item in m_dicRetention.AsEnumerable())
			{
				item.Value.transform.localPosition = InGameUIControl.UI_HIDE_POS;
			}
		}
	}

	//Scene攻略 MovedCallback
	private void CallbackSceneMoved()
	{
		// Reached either directly from MoveScene when the scene does not change, or later through
		// Invoke.
		AbstractSingleton<Logger>.Instance.DE_LOG(Bleu._10(172614));
		if (m_SceneMovedCallback != null)
		{
			m_SceneMovedCallback.Callback(A._52(132700) != 0);
		}
	}

	/// <summary>
	/// Returns the labCamera clip for a scene, or null for scenes without one. Every caller treats
	/// null as "play no clip".
	/// </summary>
	private string En2AnimName(SceneType e)
	{
		string animName = null;
		switch (e)
		{
		case SceneType.LAB: 			animName = Bleu._10(172696); break;
		case SceneType.HOME: 			animName = Bleu._10(172685); break;
		case SceneType.ZOOMIN_CHAR: 	animName = Bleu._10(172726); break;
		case SceneType.ZOOMIN_CHAR2: 	animName = Bleu._10(172766); break;
		case SceneType.ZOOMIN_CHAR3: 	animName = Bleu._10(172810); break;
		case SceneType.ZOOMOUT_CHAR: 	animName = Bleu._10(172745); break;
		case SceneType.ZOOMOUT_CHAR2: 	animName = Bleu._10(172787); break;
		case SceneType.ZOOMOUT_CHAR3: 	animName = Bleu._10(172831); break;
		case SceneType.HOME_TALK: 		animName = Bleu._10(172854); break;
		case SceneType.LAB_TALK: 		animName = Bleu._10(172875); break;
		case SceneType.EARTH: 			animName = Bleu._10(172709); break;
		case SceneType.PC_CREATION: 	animName = Bleu._10(172898); break;
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR(Bleu._10(172917) + e);
			return null;
		}

		return animName;
	}

	/// <summary>
	/// Starts the scene's clip with a fixed time, speed and wrap mode, and keeps its state so
	/// SetTimeSceneBlur can position it and StopSceneBlur can release it.
	/// </summary>
	public void BlurScene(SceneType scene)
	{
		string animName = En2AnimName(scene);
		if (string.IsNullOrEmpty(animName))
			return;

		Animation anim = labCamera.GetComponent<Animation>();

		AnimationState state = anim[animName];

		m_SceneAnimState = state;
		state.time = A._186(132708);
		state.speed = A._186(132712); 
		state.wrapMode = (WrapMode)A._52(132716);

		bool s = anim.Play(animName);
	}

	public void SetTimeSceneBlur(float anim_time)
	{
		if (m_SceneAnimState != null)
		{
			// anim_time is a fraction of the clip length. For example, a 2 s clip with anim_time
			// 0.25 is set to 0.5 s.
			m_SceneAnimState.time = m_SceneAnimState.clip.length * anim_time;
		}
	}

	public void StopSceneBlur(bool resume)
	{
		if (resume)
		{
			if (m_SceneAnimState != null)//컨티뉴면, 애니가 틀어지니까, 스피드값을 다시 정상으로 바꾼다.(일시 정지가 아니라면)
			{
				m_SceneAnimState.speed = A._186(132720); 
			}
		}
		// Cleared whether or not resume is set, which lets MoveScene accept a move again.
		m_SceneAnimState = null;
	}
	
	public bool MoveScene(SceneType scene, bool blur, CallbackHandler callback = null, bool show_ui = true)
	{
		// While a BlurScene clip is held, the move is logged and rejected without touching
		// currentScene.
		if (m_SceneAnimState != null)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR(Bleu._10(172972));
			return A._52(132724) != 0;
		}

		// Touch is switched before the scene changes, and the callback is stored before the
		// same-scene check, so even a no-op move reports through CallbackSceneMoved.
		EnableTouch(A._52(132728) != 0);

		this.m_SceneMovedCallback = callback;

		if (currentScene == scene)
		{
			CallbackSceneMoved();
			return A._52(132732) != 0;
		}

		SceneType old_scene = currentScene;
		// currentScene is updated before any clip plays, so CheckTouch and ShowDoctorNameTag
		// already see the new scene during the transition.
		currentScene = scene;

		if (blur)
		{
			string animName = En2AnimName(scene);
			if (string.IsNullOrEmpty(animName) == false)
			{
				// With blur, LAB and HOME play fixed clips with their own play and inverse flags,
				// while other scenes play their mapped clip. The callback then waits a fixed
				// delay, not the clip length.
				if (scene == SceneType.LAB)
				{
					PlayBlurLabScene(Bleu._10(173033), A._52(132740) != 0, A._52(132744) != 0, A._52(132748) != 0);
				}
				else if(scene == SceneType.HOME)
				{
					PlayBlurLabScene(Bleu._10(173048), A._52(132756) != 0, A._52(132760) != 0, A._52(132764) != 0);
				}
				else
				{
					PlayBlurLabScene(animName, A._52(132768) != 0, A._52(132772) != 0, A._52(132776) != 0);
				}
			}

			Invoke(Bleu._10(173065), A._186(132780));
		}
		else
		{
			// Without blur, the callback delay becomes the clip length that PlayBlurLabScene
			// returns. The default applies only when the scene has no clip.
			float wait = A._186(132784);

			string animName = En2AnimName(scene);
			if (string.IsNullOrEmpty(animName) == false)
			{
				//처음 아무 것도 안 뜨는 검은 화면에서 랩
				if (scene == SceneType.LAB)
				{
					// LAB entered from HOME plays the same clip that En2AnimName gives HOME, with
					// different play and inverse flags than HOME uses.
					if (old_scene == SceneType.HOME)
					{
						wait = PlayBlurLabScene(Bleu._10(172685), A._52(132796) != 0, A._52(132800) != 0, show_ui);
					}
					else
					{
						wait = PlayBlurLabScene(Bleu._10(173102), A._52(132804) != 0, A._52(132808) != 0, show_ui);
					}
				}
				else 
				{
					wait = PlayBlurLabScene(animName, A._52(132812) != 0, A._52(132816) != 0, show_ui);
				}
			}

			Invoke(Bleu._10(173065), wait);
		}


		// The scene is compared as an integer with fixed values. One scene starts the fusion loop
		// and re-checks the fusion id; any scene other than that one and two others stops the
		// loop.
		if ((int)scene == A._52(132820))
		{
			if (m_Enabled)
			{
				Sound.Instance.PlayEffectSoundLoop(gameObject, CONSTANTS.SOUND_FUSION_LOOP, A._186(132824), A._186(132828), A._186(132832));
			}

			CheckFusionIDAndDibs();
		}
		else if ((int)scene != A._52(132836) && (int)scene != A._52(132840))
		{
			StopEffectSoundLoop();
		}

		return A._52(132844) != 0;
	}

	public void StopEffectSoundLoop()
	{
		Sound.Instance.StopEffectSoundLoop(gameObject, CONSTANTS.SOUND_FUSION_LOOP);
	}

	public void CheckFusionIDAndDibs()
	{
		LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if (lobbyUI == null)
			return;
		
		Player player = lobbyUI.GetOwnerPlayer();
		
		if (player != null)
		{
			// Acts only when fusion data is loaded and the player's nonzero fusion_id differs from
			// it.
			if (m_FusionData != null && m_FusionData.fusionID != player.fusion_id && player.fusion_id != 0)
			{
				GameDB.Plasma_Fusion data_o;
				bool r1 = AbstractSingleton<GameDB>.Instance.GetData(m_FusionData.fusionID, out data_o);
				
				GameDB.Plasma_Fusion data_n;
				bool r2 = AbstractSingleton<GameDB>.Instance.GetData(player.fusion_id, out data_n);
				
				// The body is rebuilt only when the two GameDB entries use different resources.
				// Both named coroutines are stopped first so that two body changes never run at
				// once.
				if (data_o.Resource != data_n.Resource)			//디비비교해서 리소스가 다를때만.
				{
					StopCoroutine(Bleu._10(173117));
					StopCoroutine(Bleu._10(173150));
					Coroutine c = StartCoroutine(Bleu._10(173117));
				}

				// The top bar's id text is updated even when the resource is unchanged.
				CommonUITopBar	commonUITopBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
				if(null != commonUITopBar)
					commonUITopBar.Set_FusionID_Text(player.fusion_id.ToString());
			}
		}
	}

	public void CheckFusionIDAndDibs2(int receive_id,int before_id,long reset_FCTime)
	{
		// receive_id is only logged. The doctor that is refreshed is found through before_id.
		AbstractSingleton<Logger>.Instance.DE_LOG(Bleu._10(173167) + receive_id + Bleu._10(90512) + before_id);

		GameDB.Plasma_Doctor doctor_data;
		// An id missing from GameDB ends the call silently, while a Position with no slot is
		// logged below.
		if (AbstractSingleton<GameDB>.Instance.GetData(before_id, out doctor_data) == false)
			return;

		if (m_DoctorList.ContainsKey(doctor_data.Position))
		{
			m_DoctorList[doctor_data.Position].GestureByID(before_id);

			if( m_dicDoctorNameTag.ContainsKey(doctor_data.Position) )
			{
				// The doctor's display name is looked up by a fixed base id plus the slot
				// Position.
				m_dicDoctorNameTag[doctor_data.Position].Reset(doctor_data.D_Level, AbstractSingleton<GameDB>.Instance.GetDoctorNameByID(A._52(132868) + doctor_data.Position));
			}

			if( m_dicRetention.ContainsKey(doctor_data.Position))
			{
				m_dicRetention[doctor_data.Position].SetPlasmaBonus(doctor_data,reset_FCTime);
			}
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR(Bleu._10(173198) + before_id);
			return;
		}
	}

	private void PlayAnimation(string animName, bool loop)
	{
		// Does nothing until a body resource is loaded. The clip restarts from a fixed time, and
		// loop chooses between two wrap modes.
		if (m_BodyModel != null)
		{
			if (m_BodyModel.GetResourceBody() != null)
			{
				Animation anim = m_BodyModel.GetResourceBody().GetComponentInChildren<Animation>();
				
				AnimationState state = anim[animName];
				state.time = A._186(132872);

				state.wrapMode = loop ? (WrapMode)A._52(132876) : (WrapMode)A._52(132880);

				bool s = anim.Play(animName);
				anim.cullingType = (AnimationCullingType)A._52(132884);
			}
		}
	}

	/// <summary>
	/// Plays a clip on labCamera. play true cross-fades, false cuts. With apply_current_time false
	/// the clip keeps its current time and continues from there.
	/// </summary>
	private float PlayBlurLabScene(string animName, bool play=true, bool inverse=false, bool apply_current_time=true)
	{
		Animation anim = labCamera.GetComponent<Animation>();

		AnimationState state = anim[animName];
		if (apply_current_time == true)
		{
			state.time = A._186(132888);
		}

		state.speed = A._186(132892);

		state.wrapMode = inverse ? (WrapMode)A._52(132896) : (WrapMode)A._52(132900);
		if (play)
		{
			anim.CrossFade(animName);
		}
		else
		{
			bool s = anim.Play(animName);
		}

		// Returns the full clip length, whatever the start time or speed. MoveScene uses it as the
		// callback delay.
		return state.clip.length;
	}

	private IEnumerator ChangeFusionBody()
	{
		// Coroutine: stops the loop sound, plays one body clip, waits a fixed time, restores the
		// volume, then starts another coroutine by name.
		StopEffectSoundLoop();

		PlayAnimation(Bleu._10(249644), A._52(184302) != 0);

		yield return new WaitForSeconds(A._186(184306));

		if (audio != null)
			audio.volume = A._186(184318);

		Coroutine c = StartCoroutine(Bleu._10(173150));
	}
	
	private IEnumerator FusionIn()
	{
		// Builds fresh fusion data from the lobby's owner player. SetFusionInfo ignores it while
		// m_Enabled is false, but the clips and sounds below still play.
		Player player = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().GetOwnerPlayer();
		CFusionData fusion_data = new CFusionData(player);

		SetFusionInfo(fusion_data, A._52(184342) != 0);

		PlayAnimation(Bleu._10(249665), A._52(184346) != 0);

		yield return new WaitForSeconds(A._186(184350));

		if (audio != null)
			audio.volume = A._186(184358);

		Sound.Instance.PlayEffectSound(null, CONSTANTS.SOUND_FUSION_UP, A._186(184362), A._186(184366));

		PlayAnimation(Bleu._10(173251), A._52(184370) != 0);

		Invoke(Bleu._10(173274), A._186(184374));

		Sound.Instance.PlayEffectSoundLoop(gameObject, CONSTANTS.SOUND_FUSION_LOOP, A._186(184378), A._186(184382), A._186(184386));
	}

	private void RefreshCollider()
	{
		Vector3 min;
		Vector3 max;
		// Sizes a box collider to the object's bounds, adding one only when none exists, so
		// repeated calls reuse a single collider.
		MovableObject.GetMinMax(gameObject, out min, out max , A._52(132904) != 0);

		Vector3 center = (min + max)/A._186(132908);

		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null)
		{
			box = gameObject.AddComponent<BoxCollider>();
		}

		box.center = center;
		box.size = (max - min) * A._186(132912);
		box.isTrigger = A._52(132916) != 0;
	}

	public void HideFusion(bool hide)
	{
		// A true argument activates the body, enables SetFusionInfo and starts a coroutine. False
		// deactivates the body and only sets the audio volume.
		m_Enabled = hide;

		GameObject newbody = m_BodyModel.GetResourceBody();
		
		if (newbody != null)
		{
			newbody.SetActive(hide);
		}

		if (hide)
		{
			Coroutine c = StartCoroutine(Bleu._10(173150));
		}
		else
		{
			if (audio != null)
				audio.volume = A._186(132920);
		}

	}
	
	public void SetFusionInfo(CFusionData fusion_data, bool loaded_action=true)
	{
		// While disabled, even m_FusionData is left unchanged.
		if (m_Enabled == false)
			return;

		m_FusionData = fusion_data;

		GameDB.Plasma_Fusion fusionData;
		// A fusion id missing from GameDB keeps the new m_FusionData but leaves the body, the
		// inventory and the doctors as they were.
		if (AbstractSingleton<GameDB>.Instance.GetData(fusion_data.fusionID, out fusionData))
		{
			m_BodyModel.ChangeBodyObject(fusionData.Resource, A._52(132924) != 0);

			PlayAnimation(Bleu._10(173251), A._52(132928) != 0);
			
			Invoke(Bleu._10(173274), A._186(132932));
			
			m_InventoryBox.SetPC(fusion_data);
			
			CommonUITopBar  commonUITopBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if( null != commonUITopBar)
				commonUITopBar.Set_FusionID_Text(m_FusionData.fusionID.ToString());

			// loaded_action false (as SetDoctorId passes) skips the per-doctor refresh below.
			if (loaded_action && fusion_data.doctorList != null && fusion_data.doctorList.Length > A._52(132936))
			{
				foreach (CDoctorData data in fusion_data.doctorList)
				{
					GameDB.Plasma_Doctor doctor_data;
					// Each doctor's slot comes from its GameDB Position. A missing GameDB entry or
					// a missing slot is logged, and the loop goes on with the next doctor.
					if (AbstractSingleton<GameDB>.Instance.GetData(data.doctorID, out doctor_data))
					{
						Doctor doctor;
						if (m_DoctorList.TryGetValue(doctor_data.Position, out doctor))
						{
							PlasmaDoctorNameTag namtag;
							if (m_dicDoctorNameTag.TryGetValue(doctor_data.Position,out namtag))
							{
								namtag.Initiate(doctor_data.D_Level, AbstractSingleton<GameDB>.Instance.GetDoctorNameByID(A._52(132944) + doctor_data.Position), doctor);
							}

							PlasmaDoctorRetention retention_item;
							if(m_dicRetention.TryGetValue(doctor_data.Position,out retention_item))
							{
								retention_item.SetPlasmaBonus(doctor_data,data.doctor_cooltime);
							}

							doctor.ChangeModel(data.doctorID, data.doctorEXP, this);
						}
						else
						{
							AbstractSingleton<Logger>.Instance.LOG_ERROR(Bleu._10(173305) + data.doctorID);
						}
					}
					else
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR(Bleu._10(173398) + data.doctorID);
					}
				}
			}


			// Only has an effect when the current scene is HOME.
			ShowDoctorNameTag();
		}
	}

	public void SelectDoctor(int doctor_id)
	{
		if (labCamera)
		{
			// Id 0 is ignored. The previously selected doctor's effect is switched before the new
			// one's.
			if (doctor_id != 0)
			{
				Doctor doctorOld;
				if (m_DoctorList.TryGetValue(m_SelectedDoctorID, out doctorOld))
				{
					doctorOld.PlayEffect(A._52(132952) != 0);
				}

				Doctor doctor;
				if (m_DoctorList.TryGetValue(doctor_id, out doctor))
				{
					// The camera clip name is built from doctor_id. m_SelectedDoctorID changes
					// only when the id is a key of m_DoctorList.
					float wait_sec = PlayBlurLabScene(string.Format(Bleu._10(173477), doctor_id), A._52(132956) != 0, A._52(132960) != 0, A._52(132964) != 0);

					m_SelectedDoctorID = doctor_id;

					doctor.PlayEffect(A._52(132968) != 0);
				}
			}
		}
	}

	public void BackupDoctor(bool logic_handling = false)
	{
		// The camera returns and the selection clears only when a doctor is selected. The id is
		// reset only when labCamera exists.
		if (m_SelectedDoctorID != 0)
		{
			Doctor doctor;
			if (m_DoctorList.TryGetValue(m_SelectedDoctorID, out doctor))
			{
				doctor.PlayEffect(A._52(132972) != 0);
			}

			if (labCamera)
			{
				PlayBlurLabScene(Bleu._10(173048), A._52(132976) != 0, A._52(132980) != 0, A._52(132984) != 0);

				m_SelectedDoctorID = A._52(132988);
			}
		}

		// Callers that handle the GUI themselves pass true to skip GUIHidden.
		if(logic_handling==false)
			GUIHidden();
	}

	public Doctor GetDoctorObject(int doctor_id)
	{
		GameDB.Plasma_Doctor doctor_data;
		// Resolves the id through GameDB's Position. Returns null for an unknown id or an empty
		// slot, because TryGetValue leaves its out value null.
		if (AbstractSingleton<GameDB>.Instance.GetData(doctor_id, out doctor_data) == false)
			return null;
		
		Doctor doctor;
		bool success = m_DoctorList.TryGetValue(doctor_data.Position, out doctor);
		
		return doctor;
	}

	public Doctor GetDoctorObjectByPosition(int position)
	{
		Doctor doctor;
		bool success = m_DoctorList.TryGetValue(position, out doctor);
		
		return doctor;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Polls taps every frame. Start is empty.
		CheckTouch();
	}

	private void CheckTouch()
	{
		if (m_EnabledTouch == false)
			return;

		// Taps are read only in HOME with touch enabled and no common GUI shown.
		if(currentScene != SceneType.HOME)
			return;

		if (MainManager.Instance.GetCommonGUIControl().IsAnyGUIShown())
			return;

		if (Input.GetMouseButtonDown(A._52(133000)))
		{
			m_TouchStartPos =  Input.mousePosition;
		}  
		else if (Input.GetMouseButtonUp(A._52(133004)))
		{
			Vector3 mouse_pos = Input.mousePosition;

			// Manhattan distance between press and release: press (100,200) and release (103,196)
			// give 3+4=7, which counts as a tap only below Definitions.GetDefaultClickBlockDiff().
			float diff = Mathf.Abs(mouse_pos.x - m_TouchStartPos.x) + Mathf.Abs(mouse_pos.y - m_TouchStartPos.y);
			float defaultClickDiff = Definitions.GetDefaultClickBlockDiff();

			if (diff < defaultClickDiff)
			{
				int hitMask = A._52(133008);

				//OnMouseUpAsButton는 카메라와 collider사이에 다른 NGUI inputcontrol collider가 있으면 체크자체가 안되서,
				//OnMouseUp으로 바꾸니 대신 NGUI collider부분에서도 체크되기에, 따로 raycast에 layermask 를 걸어줌
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, A._186(133012), hitMask))
				{
					Doctor item_doctor = hit.collider.GetComponent<Doctor>();
					if (item_doctor)
					{
						// While this doctor's talk GUI shows and the checked retention widget
						// shows its complete button, the tap is ignored.
						if (item_doctor.IsShowTalkGUI(A._52(133016)))
						{
							PlasmaDoctorRetention retention_item;
							if(m_dicRetention.TryGetValue(A._52(133020),out retention_item))
							{
								if(retention_item.IsShownCompleteButton())
									return;
							}
						}

						AbstractSingleton<Logger>.Instance.DE_LOG(Bleu._10(173508) + item_doctor.name);

						// Every doctor's loadedShowGUI is reset before the tapped doctor handles
						// the tap.
						ResetAllDoctorLoadShowGUIAction();

						item_doctor.OnMouseUpAction(null, A._52(133024) != 0);
					}
					else
					{
						// If either of two retention widgets shows its complete button, success
						// takes the other value, which decides whether a tap on the fusion opens
						// its GUI.
						bool success = A._52(133028) != 0;
						PlasmaDoctorRetention retention_item;
						if(m_dicRetention.TryGetValue(A._52(133032),out retention_item) && retention_item.IsShownCompleteButton())
						{
							success = A._52(133036) != 0;
						}
						else if(m_dicRetention.TryGetValue(A._52(133040),out retention_item) && retention_item.IsShownCompleteButton())
						{
							success = A._52(133044) != 0;
						}

						PlasmaFusion plasma = hit.collider.GetComponent<PlasmaFusion>();
						if (plasma && success)	//퓨전도 터치해도 도닥이들 라이프 타임 리미트 보상 받기 버튼이 사라지지 않으면 무시함.
						{
							AbstractSingleton<Logger>.Instance.DE_LOG(Bleu._10(173553) + plasma.name);
							ShowFusionGUI();
						}
					}
				}
			}
		}
	}

	private void ShowFusionGUI()
	{
		// Clears any doctor selection without running GUIHidden, toggles the doctor GUIs and then
		// blurs the camera.
		BackupDoctor(A._52(133048) != 0);
		m_fusionUI.ToggleAllDoctorGUI(A._52(133052) != 0, A._52(133056));

		GUIShown(A._52(133060) != 0);
	}

	private void GUIHidden()
	{
		// Re-enables interaction after an overlay closes. The running blur is stopped so that two
		// coroutines never write blurSize, and a fade is started only when the blur is enabled.
		Invoke(Bleu._10(173598), A._186(133064));

		EnableTouch(A._52(133068) != 0);

		StopCoroutine(Bleu._10(173633));
		Blur blur = labCamera.GetComponentInChildren<Blur>();	//이건 오직 블러 초기화용
		if (blur != null)
		{
			if (blur.enabled)
			{
				Coroutine c = StartCoroutine(Bleu._10(173633), new BlurParam(blur, A._186(133072), A._186(133076)));
			}
		}

		// The fusion id is re-checked, since an overlay may have changed the player's fusion.
		CheckFusionIDAndDibs();
	}

	public void GUIShown(bool blur = false)
	{
		// Tags are hidden and touch switched before the blur starts. The blur size is reset to a
		// fixed value before fading.
		HideDoctorNameTag();
		EnableTouch(A._52(133080) != 0);

		StopCoroutine(Bleu._10(173633));
		if (blur)
		{
			Blur blur2 = labCamera.GetComponentInChildren<Blur>();
			if (blur2 != null)
			{
				blur2.enabled = A._52(133084) != 0;
				blur2.blurSize = A._186(133088);
				Coroutine c = StartCoroutine(Bleu._10(173633), new BlurParam(blur2, A._186(133092), A._186(133096)));
			}
		}
	}

	private IEnumerator BlurBody(BlurParam argu)
	{
		Blur blurEffector = argu.blurEffector;

		float dest = argu.dest;

		float duration = argu.duration;

		float start = blurEffector.blurSize;

		// Linear rate per second of game time: start 0, dest 3, duration 0.5 give 6 per second, so
		// a 0.1 s step adds 0.6.
		float m_Diff = (dest - start) / duration;

		float last_game_time = MainManager.Instance.GetTime();

		bool running = A._52(184410) != 0;
		while (running)
		{
			yield return null;

			// Steps use MainManager.GetTime deltas, so the fade follows that clock.
			float game_time = MainManager.Instance.GetTime();
			float sync_diff = game_time - last_game_time;
			last_game_time = game_time;

			start = start + m_Diff * sync_diff;

			// The direction follows the sign of the rate, and the size is clamped to dest on the
			// step that reaches or passes it.
			if (m_Diff >= A._186(184418))
			{
				if (start >= dest)
				{
					start = dest;
					running = A._52(184422) != 0;
				}
			}
			else if (start <= dest)
			{
				start = dest;
				running = A._52(184426) != 0;
			}

			blurEffector.blurSize = start;
		}

		// After reaching one fixed destination the effect component's enabled state is switched.
		if (dest == A._186(184430))
		{
			blurEffector.enabled = A._52(184434) != 0;
		}
	}

	public void ShowDoctorNameTag()
	{
		// Shown only in HOME and only while the fusion UI shows no GUI.
		if (currentScene != SceneType.HOME)
			return;

		PlasmaFusionUIControl	plasma = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		if (plasma != null)
		{
			if (plasma.IsAnyGUIShown() == true)
				return;
		}

		foreach (var doctor in m_dicDoctorNameTag.AsEnumerable())
		{
			doctor.Value.SuccessOn(A._52(133104) != 0);
		}

		// Retention widgets are left alone while SetHideUI keeps them hidden.
		if (m_DCTagEnabled == false)
		{
			foreach (var doctor in m_dicRetention.AsEnumerable())
			{
				doctor.Value.ChangeShowLifeTimeLimit(A._52(133108) != 0);
			}
		}
	}
	
	public void HideDoctorNameTag()
	{
		foreach (var doctor in m_dicDoctorNameTag.AsEnumerable())
		{
			doctor.Value.SuccessOn(A._52(133112) != 0);
		}

		if (m_DCTagEnabled == false)
		{
			foreach (var doctor in m_dicRetention.AsEnumerable())
			{
				doctor.Value.ChangeShowLifeTimeLimit(A._52(133116) != 0);
			}
		}
	}

	public void ResetAllDoctorLoadShowGUIAction()
	{
		foreach (var doctor in m_DoctorList.AsEnumerable())
		{
			// CheckTouch calls this before passing a tap to a doctor.
			doctor.Value.loadedShowGUI = A._52(133120) != 0;
		}
	}

	// A screen wider than this (width / height) shows the lobby's border buttons.
	public const float UI_BORDER_ASPECT_RATIO = 1.5f;

	// The intro stage drives the lab (IntroLabObject); the upgrade screen is open over it; the
	// doctor position the shown GUI belongs to; the finger's offset while the lobby swipes.
	public bool isIntroStageObject;
	/// <summary>
	/// Set by SetUpgradeUIOpened, which also switches touch.
	/// </summary>
	public bool isUpgradeUIOpened;
	public int screenPosition;
	public GameObject upgradeEffect;
	float m_swipeOffset;

	public void SetIntroStageObject(bool on)
	{
		isIntroStageObject = on;
	}

	/// <summary>
	/// A frozen lab takes no touch (while an intro plays).
	/// </summary>
	public void SetFreezing(bool freeze)
	{
		// Unfreezing cannot turn touch on while the fusion UI is shown, because EnableTouch
		// refuses it then.
		EnableTouch(!freeze);
	}

	public void SetScreenPosition(int position)
	{
		screenPosition = position;
	}

	public void SetUpgradeUIOpened(bool opened)
	{
		isUpgradeUIOpened = opened;
		// Closing the upgrade screen asks for touch, but EnableTouch refuses it while the fusion
		// UI is shown.
		EnableTouch(!opened);
	}

	public void UpgradeEffectShow(bool show)
	{
		// A null upgradeEffect is skipped.
		if (upgradeEffect != null)
			upgradeEffect.SetActive(show);
	}

	public void ShowCameraAndLight(bool show)
	{
		// Deactivating labCamera also stops its clips.
		if (labCamera != null)
			labCamera.SetActive(show);
	}

	/// <summary>
	/// A screen opens over the lab: the doctors' name tags and widgets go.
	/// </summary>
	public void HideAllBackground()
	{
		// SetHideUI sets m_DCTagEnabled first, so HideDoctorNameTag then hides only the name tags.
		SetHideUI(true);
		HideDoctorNameTag();
	}

	/// <summary>
	/// In a friend's lobby the doctors' widgets are not shown.
	/// </summary>
	public void ProcActiveBottomUI(bool isFriendLobby)
	{
		SetHideUI(isFriendLobby);
	}

	/// <summary>
	/// The selected doctor's close view ends (the lab camera goes back).
	/// </summary>
	public void ResetDoctorCamera(bool logic_handling)
	{
		BackupDoctor(logic_handling);
	}

	/// <summary>
	/// A screen over the lab closed: the lab's GUI shows again.
	/// </summary>
	public void OnClose(bool blur)
	{
		GUIShown(blur);
	}

	// A screen that uses the lab's doctors opens (close true) or closes over the lobby.
	public void CloseLobbyForUseFusionDoctor(bool close)
	{
		if (close)
			GUIHidden();
		else
			GUIShown();
	}

	/// <summary>
	/// Same switch as CloseLobbyForUseFusionDoctor: close runs GUIHidden, otherwise GUIShown runs
	/// without blur.
	/// </summary>
	public void CloseUIForGacha(bool close)
	{
		if (close)
			GUIHidden();
		else
			GUIShown();
	}

	/// <summary>
	/// A doctor was promoted: its slot holds the new id with its cool time, and the lab shows it.
	/// </summary>
	public void SetDoctorId(int doctorID, int newDoctorID, long coolTime)
	{
		// Does nothing before fusion data exists. Every entry matching doctorID is changed,
		// duplicates included.
		if (m_FusionData == null || m_FusionData.doctorList == null)
			return;
		foreach (CDoctorData doctor in m_FusionData.doctorList)
		{
			if (doctor != null && doctor.doctorID == doctorID)
			{
				doctor.doctorID = newDoctorID;
				doctor.doctor_cooltime = coolTime;
			}
		}
		// Passing false re-applies the body and shows the tags but skips the per-doctor slot
		// refresh in SetFusionInfo.
		SetFusionInfo(m_FusionData, false);
	}

	// The lobby's swipe: the lab moves to the swiped-to scene at full speed, follows the finger
	// while it is held, and stops following when it is released.
	public void AdVelocityForMax(SceneType scene)
	{
		// The swipe scenes have no clip in En2AnimName, so only currentScene, touch and the
		// delayed callback change, and an error is logged. The call is refused while a BlurScene
		// clip is held.
		MoveScene(scene, false);
	}

	public void AdaptAbsVelocityToPosition(float offset)
	{
		// Stores the finger's offset, which a release resets to zero.
		m_swipeOffset = offset;
	}

	public void UpdateAbsVelocityFromTouchRelease(bool release)
	{
		if (release)
			m_swipeOffset = 0f;
	}
}
