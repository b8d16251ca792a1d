using System;
using System.Xml.Serialization;
using LitJson;
using UnityEngine;

public class Doctor : AbstractLogic
{
	const string strChairBone = "Bip01 Head";

	GameDB.Plasma_Doctor plasma_doctor;

	const string strAction = "ChangeChairAction";

	ActionIndex actionIndex;

	bool dbLoaded = false;

	bool mouseOver = false;

	Transform chairTransform;

	Camera mainCamera;

	PlasmaFusionUIControl plasmaFusionUIControl;

	PlasmaFusion plasmaFusion;

	bool AwakeComplete = false;

	int nPosition = 0;

	public bool guiLoaded = false;

	public bool loadedShowGUI = false;

	CommonItem commonItem;

	bool isFusion = false;

	float fX = 0.0f;

	float fY = 0.0f;

	float fY2 = 0.0f;

	// Called by Unity
	protected override void Awake()
	{
		_Awake();

		gameObject.layer = GameDB.Plasma_Doctor.Layer;

		plasmaFusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
	}

	void _Awake()
	{
		// Awake and PostBuildDoctor can both run this, in either order, so the flag makes sure
		// base.Awake runs only once.
		if (AwakeComplete)
			return;

		base.Awake();
		ActionObject actionObject = GetComponent<ActionObject>();
		AppearanceObject appearanceObject = GetComponent<AppearanceObject>();

		GameObject cameraObj = GameObject.Find("CameraController");
		if( null != cameraObj)
			mainCamera = cameraObj.GetComponentInChildren<Camera>();

		AwakeComplete = true;
	}

	public void SetPosition(int id)
	{
		networkObject.classID = id;
		Boolean res = AbstractSingleton<GameDB>.Instance.GetData(id, out plasma_doctor);
	}

	public int GetPosition()
	{
		if (null == networkObject)
		{
			return 0;
		}
		else
		{
			return networkObject.classID;
		}
	}

	// Called by Factory after instantiate
	public void PostBuildDoctor(int classID, int playerLevel, PlasmaFusion target)
	{
		_Awake();

		plasmaFusion = target;


		GameDB.Plasma_Doctor outDoctor;
		bool bComplete = AbstractSingleton<GameDB>.Instance.GetData(classID, out outDoctor);
		if (bComplete)
		{
			plasma_doctor = outDoctor;
			// change actionInfo with appearance resource
			appearanceObject.LoadModel(plasma_doctor.Resource, plasma_doctor.GetUpdatedAppearanceFlag());

			if (plasma_doctor.HasUpdatedResource())
			{
				appearanceObject.LoadModel(plasma_doctor.NewResource);
			}
			appearanceObject.DoAfterLoad();

			// database object initialize
			networkObject.classID = classID;
			dbLoaded = true;

			// The class ID picks the starting idle state, so neighbouring doctors don't idle in
			// step. For example, ID 7 gives 7 % 3 = 1, which starts with LookAroundFront.
			int action = classID % 3;
			if(action == 0)
				actionIndex = ActionIndex.ToyHand;
			else if(action == 1)
				actionIndex = ActionIndex.LookAroundFront;
			else
				actionIndex = ActionIndex.Stop;


			ChangeChairAction();

			// boxcollider settings
			Vector3 min, max;
			MovableObject.GetComponentInChildrenGOBounds( gameObject, out min, out max, true);	// ignore missed component object
			Vector3 center = (min + max) / 2;

			BoxCollider boxCol = GetComponent<BoxCollider>();
			if (boxCol == null)
			{
				boxCol = gameObject.AddComponent<BoxCollider>();
			}
			boxCol.center = center;
			// The box is 10% larger than the mesh bounds so pointing near the edge still counts.
			// Position 1 is also deepened: a depth of 1.0 becomes 1.1, then 1.32.
			Vector3 boxSize = (max - min)*1.1f;
			if( plasma_doctor.Position == 1 )
				boxSize.z *= 1.2f;
			boxCol.size = boxSize;
			// It is a trigger so it detects the pointer without physically blocking anything.
			boxCol.isTrigger = true;

			chairTransform = appearanceObject.GetBoneByName(strChairBone);

			nPosition = plasma_doctor.Position;
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("PostBuild null entity: " + classID);
		}
	}

	public bool IsNPC(int id)
	{
		return nPosition == id;
	}

	void ShowLabel()
	{

	}

	/// <summary>
	/// This is one step of the idle loop. It advances the state (LookAroundFront to
	/// LookAroundChair, ToyHand to ToySingle or ToyQueue, ToySingle to LookAroundBackChair,
	/// anything else to ToyHand), plays it, and schedules itself again by name.
	/// CancelInvoke(strAction) is the only way to stop the loop.
	/// </summary>
	void ChangeChairAction()
	{
		int time = UnityEngine.Random.Range(plasma_doctor.ActionMinTime, plasma_doctor.ActionMaxTime);
		if (actionIndex == ActionIndex.LookAroundFront)
		{
			actionIndex = ActionIndex.LookAroundChair;
			time = UnityEngine.Random.Range( plasma_doctor.ActionLookChaiMinTime, plasma_doctor.ActionLookChaiMaxTime);
		}
		else if (actionIndex == ActionIndex.ToyHand)
		{
			// The integer Range excludes its upper bound, so this yields only 0 or 1.
			int id = UnityEngine.Random.Range( 0, 2);
			actionIndex = (id == 0) ? ActionIndex.ToySingle : ActionIndex.ToyQueue;
		}
		else if (actionIndex == ActionIndex.ToySingle)
		{
			actionIndex = ActionIndex.LookAroundBackChair;
		}
		else
		{
			actionIndex = ActionIndex.ToyHand;
			time = UnityEngine.Random.Range(plasma_doctor.ActionMinTime, plasma_doctor.ActionMaxTime);
		}

		actionObject.SetAction(actionIndex, false, false, 1.0f, false, 1.0f);

		// Time is a whole number of seconds. With integer Range the maximum configured time is
		// never drawn.
		Invoke(strAction, time);
	}

	public void SetMouseMoveOn(bool bCheck)
	{
		mouseOver = bCheck;
		if (bCheck)
		{
			CancelInvoke(strAction);
			
			actionObject.SetAction(ActionIndex.Tag, false, false, 1.0f, false, 1.0f);
		}
		else
		{
			ChangeChairAction();
		}
	}

	public void SetMouseDownDoctor(bool bCheck)
	{
		if (bCheck)
		{
			CancelInvoke(strAction);

			actionObject.SetAction(ActionIndex.LookAroundLeft, false, false, 1.0f, false, 1.0f);
		}
		else
		{
			// On release, the doctor returns to the hover pose if the pointer is still over it,
			// otherwise the idle loop restarts.
			SetMouseMoveOn(mouseOver);
		}
	}

	public void MakeItemResultAction(bool success)
	{
		// The result animation stops the idle loop. Only a later hover change restarts it.
		CancelInvoke(strAction);

		actionObject.SetAction(success ? ActionIndex.HappyClap : ActionIndex.SadHang, false, false, 1.0f, false, 1.0f);
	}

	public void SetActiveGUI()
	{
		if (guiLoaded)
			return;

		// This wait count is raised before loading and released in GUIResourceLoadCallback. A
		// position with no resource name raises it without a load to release it.
		AbstractSingleton<MainManager>.Instance.IncludeWaitCount(false, "SetActiveGUI");
		string resName = ResourceName(plasma_doctor.Position);
		if (!string.IsNullOrEmpty(resName))
		{
			// loadmanager에 리소스 로딩 요청을 한다. : dontdestroyonload 작동을 위해서
			UnityEngine.Object loadedObject = AbstractSingleton<ResourceManager>.Instance.Load(resName, typeof(GameObject), false, new CallbackHandler(this.gameObject, "GUIResourceLoadCallback", false));

			// A non-null result means the asset was already available, so the callback runs now
			// instead of through the handler.
			if (null != loadedObject)
				GUIResourceLoadCallback(loadedObject);
		}
	}


	public static string ResourceName( int a_nPosition)
	{
		string resName = string.Empty;
		
		// Positions 1 to 5 map to panels. Any other value logs an alert and returns an empty name,
		// which SetActiveGUI skips.
		switch( a_nPosition - 1)
		{
		case 0:
			resName = CONSTANTS.PREFAB_PLASMA_PRODUCE_UI;
			break;
		case 1:
			resName = CONSTANTS.PREFAB_PLASMA_ITEM_UPGRADE_UI;
			break;
		case 2:
			resName = CONSTANTS.PREFAB_PLASMA_SMELT_UI;
			break;
		case 3:
			resName = CONSTANTS.PREFAB_PLASMA_PROMOTION_UI;
			break;
		case 4:
			resName = CONSTANTS.PREFAB_PLASMA_GACHA_UI;
			break;
		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR("invalid parameter " + a_nPosition);
			break;
		}

		return resName;
	}

	public bool GetGUI()
	{
		if (guiLoaded)
		{
			if (null == plasmaFusionUIControl)
			{
				plasmaFusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
			}

			plasmaFusionUIControl.TouchDoctorIconSearch( plasma_doctor.Position);

			return true;
		}

		return false;
	}

	// if guiLoaded true caller must know GUIED activated.
	public void GUIResourceLoadCallback(UnityEngine.Object resource)
	{
		AbstractSingleton<MainManager>.Instance.IncludeWaitCount(true, "GUIResourceLoadCallback");
		guiLoaded = true;

		if (loadedShowGUI)
		{
			ShowGUI(commonItem, isFusion);
		}
	}

	public void ShowGUI(CommonItem ci = null, bool fusion = false)
	{
		if (!guiLoaded)
		{
			// The request is remembered so GUIResourceLoadCallback can replay it with the same
			// item and fusion flag once loading finishes.
			loadedShowGUI = true;
			commonItem = ci;
			isFusion = fusion;
			SetActiveGUI();
		}
		else
		{
			// The deferred request is cleared before showing, so a later load callback won't show
			// the panel a second time.
			commonItem = null;
			isFusion = false;
			loadedShowGUI = false;

			if (null == plasmaFusionUIControl)
			{
				plasmaFusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
			}

			plasmaFusionUIControl.TouchDoctorIcon(networkObject.classID, this, ci, fusion);

			plasmaFusion.SetScreenPosition(plasma_doctor.Position);
			plasmaFusion.GUIShown(true);
		}
	}

	/// <summary>
	/// LateUpdate runs after animation is applied, so the bone rotation set here overrides the
	/// animated pose for this frame.
	/// </summary>
	void LateUpdate()
	{
		if (dbLoaded)
		{
			if(mouseOver)
			{
				if (chairTransform != null)
				{
					Camera camera = Camera.main;
					if (camera != null)
					{
						Quaternion c2 = Quaternion.LookRotation(camera.transform.position - chairTransform.position);
					
						// The bone aims at the camera and is then turned half a turn about Y.
						chairTransform.rotation = c2 * Quaternion.Euler(new Vector3(0, 180.0f, 0));
					}
				}
			}
		}
	}

	/// <summary>Slots below this are the worn equipment (the doctors' screens list them first).</summary>
	public const int DOCTOR_ITEM_TYPE_MAX = CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END;

	/// <summary>
	/// The doctor is touched: its panel opens, with the item the player chose (or none).
	/// </summary>
	public void OnMouseUpAction(CommonItem item, bool fusion)
	{
		ShowGUI(item, fusion);
	}

	public void Touch(CommonItem item, bool fusion)
	{
		OnMouseUpAction(item, fusion);
	}

	public void moveToNearbyCell(CommonItem item, bool fusion)
	{
		OnMouseUpAction(item, fusion);
	}

	/// <summary>
	/// The doctor takes a new doctor ID (a fusion's doctor list or a promotion): it is built again
	/// from that ID's row.
	/// </summary>
	public void ChangeModel(int doctorID, int doctorEXP, PlasmaFusion target)
	{
		PostBuildDoctor(doctorID, doctorEXP, target);
	}

	/// <summary>
	/// The doctor of the given ID (its station's cool time was reset) answers with a gesture: the
	/// clap, until a hover change restarts its idle loop.
	/// </summary>
	public void GestureByID(int doctorID)
	{
		if (dbLoaded)
			MakeItemResultAction(true);
	}

	/// <summary>
	/// The selected doctor holds the hover pose and turns to the camera; deselected, it idles again.
	/// </summary>
	public void PlayEffect(bool selected)
	{
		SetMouseMoveOn(selected);
	}

	/// <summary>Whether this is the doctor of the given station position.</summary>
	public bool IsShowTalkGUI(int position)
	{
		return IsNPC(position);
	}

	/// <summary>
	/// While a request to the server is at work the doctor stops its idle loop and keeps its pose;
	/// afterwards the loop starts again.
	/// </summary>
	public void StopIdle(bool stop)
	{
		if (stop)
			CancelInvoke(strAction);
		else
			ChangeChairAction();
	}

	public void SmeltingItemAction(bool working)
	{
		StopIdle(working);
	}

	public void SetCurStatus(bool working)
	{
		StopIdle(working);
	}

	public void Open(bool working)
	{
		StopIdle(working);
	}

	public void SetDivineItemDisplay(bool working)
	{
		StopIdle(working);
	}

	/// <summary>The lab camera turns to this doctor's station.</summary>
	public void Focus()
	{
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().SelectDoctor(nPosition);
	}

	/// <summary>The doctor's animated model.</summary>
	public ActionObject GetModel()
	{
		return actionObject;
	}

	/// <summary>
	/// The place of this doctor in the upgrade screen's list: the fusion first (0), then the
	/// player's doctors in their order.
	/// </summary>
	public int GetUpgradedDoctorIndex()
	{
		int[] doctorIDs = Network.Instance.GetMyInfo().doctor_ids;
		int index = 0;
		if (doctorIDs != null)
		{
			foreach (int doctorID in doctorIDs)
			{
				if (doctorID == 0)
					continue;
				++index;
				if (doctorID == plasma_doctor.ID)
					return index;
			}
		}
		return 0;
	}
}
