/*
 * Drives a stage-select screen. Layered sprites scroll sideways with parallax as the mouse or
 * touch drags them, and a row of stage buttons is built on the first layer from game data and
 * per-stage scores. Init works out the content width and the scroll bounds for each layer once.
 * SetStageData then clears the old buttons, keeps the stage IDs that belong to the selected map,
 * encodes each as a comma string, pads the row and creates one button per entry. Update follows a
 * drag from press to release, moves each layer by the drag times its rate, and after a flick
 * glides the layers toward an inertia target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectStageUIControl : MonoBehaviour
{
	public UnityEngine.GameObject[] planet;

	public UnityEngine.GameObject StageButtonPrefab;

	/// <summary>
	/// Multiplier applied to the drag offset for each layer, indexed the same way as planet, so
	/// planet can hold at most 15 entries. A rate of 0 keeps a layer still while dragging and
	/// selects the other bound formula in Init.
	/// </summary>
	private float[] parallaxRates = new float[]
	{
		0F, 
		0F, 
		0F, 
		0F, 
		0F, 
		1.8F, 
		1.8F, 
		1F, 
		0F, 
		0F, 
		1.2F, 
		1.2F, 
		1F, 
		0F, 
		0F
	};

	private List<GameObject> m_planets = new List<GameObject>();

	/// <summary>
	/// Scroll bounds for each layer, parallel to m_planets and filled together in Init.
	/// </summary>
	private List<float> min = new List<float>();

	private List<float> max = new List<float>();

	/// <summary>
	/// Layer X positions recorded at press and at release. Drag and inertia offsets are added to
	/// these, not to the live position.
	/// </summary>
	private List<float> orgX = new List<float>();

	private int PADDING;

	private int BUTTON_GAP_X;

	private int SIZE_X;

	private int m_contentWidth;

	private int m_numPerRow;

	/// <summary>
	/// Each entry is "score,clearFlag,stageId,clearRate", built in SetStageData and split again
	/// when its button is created. A stage ID of 0 marks an empty filler slot.
	/// </summary>
	private List<string> dataList = new List<string>();

	private UISprite uiLandScape;

	private UISprite uiGrassLand;

	private UISprite uiCoast;

	/// <summary>
	/// Selected map tab: 1 to 3 from SetMapButton, or 0 for an unknown name. IsInCurrentMap derives
	/// the accepted stage range from it.
	/// </summary>
	private int prevMapIndex;

	/// <summary>
	/// Holds the lastStage last passed to SetStageData, so a map tab change can rebuild with it.
	/// </summary>
	private int beforeMapIndex;

	/// <summary>
	/// Width of each map's stage range in IsInCurrentMap.
	/// </summary>
	private int LAST_MAP_INDEX;

	/// <summary>
	/// Created stage buttons, kept so RemoveAllStageButtons can destroy them before a rebuild.
	/// </summary>
	private List<GameObject> movingObjectList = new List<GameObject>();

	/// <summary>
	/// Scores keyed by stage ID from the last SetStageData call. While it is null, OnEnable and
	/// TouchMapButton skip rebuilding.
	/// </summary>
	private Dictionary<int, LobbyAreaStageListCommand.StageScoreData> info;

	private bool isInit;

	private bool isDragging;

	/// <summary>
	/// True while no flick is pending, that is, after a tap or before the first release. Update
	/// then targets each layer's current X, so no glide happens.
	/// </summary>
	private bool qltest;

	private float startPosX;

	private float tempPosX;

	private float startTime;

	private float lastTime;

	private float lastPosX;

	/// <summary>
	/// Set once a drag passes the move threshold, so the release does not also count as a stage
	/// button click.
	/// </summary>
	private bool moveUnit;

	/// <summary>
	/// With these values, Init's content width is 100*2 + (40+160)*6 - 160 = 1240.
	/// </summary>
	public SelectStageUIControl()
	{
		this.PADDING = 100;
		this.BUTTON_GAP_X = 40;
		this.SIZE_X = 160;
		this.m_numPerRow = 6;
		this.prevMapIndex = 1;
		this.LAST_MAP_INDEX = 2;
		this.qltest = true;
	}

	/// <summary>
	/// Init runs first so the bounds exist before SetStageData. Grass and coast start dimmed, which
	/// matches map 1's look in SetMapButton.
	/// </summary>
	private void Awake()
	{
		this.Init();
		this.uiLandScape = base.transform.FindChild("land_scape").GetComponent<UISprite>();
		this.uiGrassLand = base.transform.FindChild("grass").GetComponent<UISprite>();
		this.uiGrassLand.alpha = 0.5f;
		this.uiCoast = base.transform.FindChild("coast").GetComponent<UISprite>();
		this.uiCoast.alpha = 0.5f;
	}

	/// <summary>
	/// Clears drag state left over from a disable mid-drag, then rebuilds the buttons from the
	/// player's last stage once stage data has arrived.
	/// </summary>
	private void OnEnable()
	{
		this.isDragging = false;
		this.qltest = true;
		this.moveUnit = false;
		if (this.info != null)
		{
			this.SetStageData(Network.Instance.GetMyInfo().lastStage, this.info, false, 0);
		}
	}

	private void Init()
	{
		// Both Awake and SetStageData call Init, and a second run would append duplicate bounds.
		if (this.isInit)
		{
			return;
		}
		this.isInit = true;
		this.m_contentWidth = this.PADDING * 2 + (this.BUTTON_GAP_X + this.SIZE_X) * this.m_numPerRow - this.SIZE_X;
		for (int i = 0; i < this.planet.Length; i++)
		{
			this.m_planets.Add(this.planet[i]);
			// This is the slack between the 1280-wide view and the content: 1280 - 1240 = 40. A
			// layer with a positive rate spans from 40 times its rate (72 at rate 1.8) up to its
			// start X. A rate-0 layer spans from its start X up to 0.
			float num = 1280f - this.m_contentWidth;
			this.min.Add((this.parallaxRates[i] <= 0f) ? this.planet[i].transform.localPosition.x : num * this.parallaxRates[i]);
			this.max.Add((this.parallaxRates[i] <= 0f) ? num * this.parallaxRates[i] : this.planet[i].transform.localPosition.x);
			this.orgX.Add(this.planet[i].transform.localPosition.x);
		}
		// The first layer is stretched to the content width and the screen height, and the stage
		// buttons are parented to it.
		this.m_planets[0].GetComponent<UISprite>().width = this.m_contentWidth;
		this.m_planets[0].GetComponent<UISprite>().height = Screen.height;
	}

	/// <summary>
	/// For map 1 the test is 2 &lt; stage &lt;= 4, so only stages 3 and 4 pass.
	/// </summary>
	private bool IsInCurrentMap(int stage)
	{
		return this.LAST_MAP_INDEX * this.prevMapIndex < stage && stage <= this.LAST_MAP_INDEX * (this.prevMapIndex + 1);
	}

	public void SetStageData(int lastStage, Dictionary<int, LobbyAreaStageListCommand.StageScoreData> stageDataMap, bool isFirst = false, int showingArea = 0)
	{
		// When no area is given and a battle was played, the area of that battle's stage is used
		// instead.
		if (showingArea == 0)
		{
			int lastBattleStage = Network.Instance.lastBattleStage;
			if (lastBattleStage != 0)
			{
				GameDB.Maps maps;
				bool flag = AbstractSingleton<GameDB>.Instance.GetData(lastBattleStage, out maps);
				showingArea = maps.AreaNumber;
				AbstractSingleton<Logger>.Instance.DE_LOG("lastBattleStage " + showingArea);
			}
		}
		// Init is repeated in case this runs before Awake. RemoveAllStageButtons also returns the
		// layers to their max bound.
		this.Init();
		this.RemoveAllStageButtons();
		this.dataList.Clear();
		this.info = stageDataMap;
		this.beforeMapIndex = lastStage;
		// On first entry the tab follows the area of the stage after lastStage, unless an area was
		// supplied. Areas above 11 become 11, and SetMapButton returns 0 for anything past map_3.
		if (isFirst)
		{
			GameDB.Maps maps;
			bool flag = AbstractSingleton<GameDB>.Instance.GetData(lastStage, out maps);
			GameDB.Maps maps2;
			bool flag2 = AbstractSingleton<GameDB>.Instance.GetData(maps.NextID, out maps2);
			int showingArea2 = (showingArea == 0) ? maps2.AreaNumber : showingArea;
			int num = Mathf.Min(11, showingArea2);
			this.prevMapIndex = this.SetMapButton("map_" + num);
		}
		Debug.Log(string.Concat(new object[]
		{
			" lastStage ",
			lastStage,
			" ",
			this.prevMapIndex
		}));
		// Stages with a score entry get clear flag 1. Others keep score, flag and rate at 0.
		int[] array = AbstractSingleton<GameDB>.Instance.GetStageIDs(lastStage);
		for (int i = 0; i < array.Length; i++)
		{
			int num2 = array[i];
			if (this.IsInCurrentMap(num2))
			{
				int value = 0;
				int clearFlag = 0;
				int rate = 0;
				if (stageDataMap != null)
				{
					LobbyAreaStageListCommand.StageScoreData stageScoreData;
					if (stageDataMap.TryGetValue(num2, out stageScoreData))
					{
						value = stageScoreData.score;
						rate = stageScoreData.clearRate;
						clearFlag = 1;
					}
				}
				this.dataList.Add(string.Concat(new object[]
				{
					value,
					",",
					clearFlag,
					",",
					num2,
					",",
					rate
				}));
			}
		}
		GameDB.Maps maps3;
		bool flag3 = AbstractSingleton<GameDB>.Instance.GetData(lastStage, out maps3);
		// The next stage is added as an unplayed entry only if it falls in the selected map and
		// the row still has room.
		if (this.IsInCurrentMap(maps3.NextID) && this.dataList.Count < this.m_numPerRow)
		{
			this.dataList.Add("0,0," + maps3.NextID + ",0");
		}
		// Pads to m_numPerRow with ID 0. A map with more stages than that gets no padding and
		// extends further right.
		int count = this.dataList.Count;
		for (int j = count; j < this.m_numPerRow; j++)
		{
			this.dataList.Add("0,0," + 0 + ",0");
		}
		// Buttons start at x = 100 and step by 200: 100, 300, 500 and so on.
		float num3 = this.PADDING;
		float num4 = Screen.height * 0.8f;
		for (int k = 0; k < this.dataList.Count; k++)
		{
			string text = this.dataList[k];
			string[] array2 = text.Split(new char[]
			{
				','
			});
			int num5 = int.Parse(array2[0]);
			int num6 = int.Parse(array2[1]);
			int num7 = int.Parse(array2[2]);
			int rate2 = int.Parse(array2[3]);
			GameObject gameObject = UnityEngine.Object.Instantiate(this.StageButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			this.movingObjectList.Add(gameObject);
			gameObject.transform.parent = this.m_planets[0].transform;
			gameObject.transform.localScale = Vector3.one;
			// Buttons zig-zag around 80% of screen height. Even slots sit 27 to 35 units above
			// that line and odd slots the same amount below, and each then drifts 36 further in
			// its own direction over ten seconds.
			float num8 = UnityEngine.Random.Range(27, 36) * 1f;
			float num9 = num4 + ((k % 2 != 0) ? (-num8) : num8);
			gameObject.transform.localPosition = new Vector3(num3, num9, 0f);
			float num10 = 36f;
			TweenPosition tweenPosition = gameObject.AddComponent<TweenPosition>();
			tweenPosition.from = gameObject.transform.localPosition;
			tweenPosition.to = gameObject.transform.localPosition + new Vector3(0f, (k % 2 == 0) ? num10 : -num10, 0f);
			tweenPosition.duration = 10f;
			tweenPosition.style = UITweener.Style.Once;
			// The stage ID is stored in the name so TouchStageButton can parse it back.
			gameObject.name = array2[2];
			GameDB.Maps maps4;
			bool flag4 = AbstractSingleton<GameDB>.Instance.GetData(int.Parse(gameObject.name), out maps4);
			GameObject gameObject2 = gameObject.transform.FindChild("Layer").gameObject;
			NGUITools.FindInParents<UILabel>(gameObject2.transform.FindChild("label").gameObject).text = (k + 1).ToString();
			bool flag5 = maps4.isRaidType();
			// ID 0 is a filler. A non-zero ID with flag 0 is the next playable stage. Anything
			// else is a cleared stage, which shows its score and clear rate and hides its boss
			// marker.
			if (num6 <= 0 && num7 == 0)
			{
				gameObject2.GetComponent<UISprite>().spriteName = "barStageMap";
				GameObject gameObject3 = gameObject2.transform.FindChild("LastMap").gameObject;
				gameObject3.SetActive(true);
			}
			else if (num6 == 0 && num7 != 0)
			{
				gameObject2.GetComponent<UISprite>().spriteName = "barCurrentMap";
				gameObject2.transform.FindChild("percent").gameObject.SetActive(true);
				GameObject gameObject4 = gameObject2.transform.FindChild("LastMap").gameObject;
				gameObject4.SetActive(true);
			}
			else
			{
				GameObject gameObject5 = gameObject2.transform.FindChild("LastMap").gameObject;
				gameObject5.GetComponent<UILabel>().text = num5.ToString();
				gameObject5.SetActive(true);
				gameObject2.GetComponent<UISprite>().spriteName = "barClearMap";
				GameObject gameObject6 = gameObject2.transform.FindChild("percent").gameObject;
				gameObject6.SetActive(true);
				gameObject6.transform.FindChild("nowPercent").GetComponent<UILabel>().text = rate2.ToString();
				GameObject gameObject7 = gameObject6.transform.FindChild("progress").gameObject;
				UI_ProgressFixedValue uI_ProgressFixedValue = gameObject7.AddComponent<UI_ProgressFixedValue>();
				// The clear rate is a percentage, so 75 fills the bar to 0.75.
				uI_ProgressFixedValue.SetProgressValue(0f, rate2 / 100f, 1f, 0f, false);
				flag5 = false;
			}
			// Filler slots get no click handler. All other buttons call TouchStageButton on this
			// object.
			if (num6 > 0 || num7 != 0)
			{
				UI_TweenScaleButton uI_TweenScaleButton = gameObject.AddComponent<UI_TweenScaleButton>();
				uI_TweenScaleButton.target = base.gameObject;
				uI_TweenScaleButton.onClickFunction = "TouchStageButton";
			}
			gameObject.transform.FindChild("bossMap").gameObject.SetActive(flag5);
			// Hides star0 through starN, where N is the clear flag. An unplayed stage hides only
			// star0, and a cleared one hides star0 and star1.
			for (int l = 0; l <= num6; l++)
			{
				gameObject2.transform.FindChild("star" + l).gameObject.SetActive(false);
			}
			num3 = num3 + this.BUTTON_GAP_X + this.SIZE_X;
		}
	}

	/// <summary>
	/// The chosen background goes to full alpha and the other two to half. Any other name returns 0
	/// and leaves the alphas unchanged.
	/// </summary>
	private int SetMapButton(string name)
	{
		int result;
		if (name == "map_1")
		{
			this.uiLandScape.alpha = 1f;
			this.uiGrassLand.alpha = 0.5f;
			this.uiCoast.alpha = 0.5f;
			result = 1;
		}
		else if (name == "map_2")
		{
			this.uiLandScape.alpha = 0.5f;
			this.uiGrassLand.alpha = 1f;
			this.uiCoast.alpha = 0.5f;
			result = 2;
		}
		else if (name == "map_3")
		{
			this.uiLandScape.alpha = 0.5f;
			this.uiGrassLand.alpha = 0.5f;
			this.uiCoast.alpha = 1f;
			result = 3;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	public void TouchMapButton(GameObject sender)
	{
		Debug.Log("TouchMapButton");
		int num = this.SetMapButton(sender.name);
		// Rebuilds only when the tab actually changes, reusing the stored last stage and scores.
		if (this.prevMapIndex != num)
		{
			this.prevMapIndex = num;
			if (this.info != null)
			{
				this.SetStageData(this.beforeMapIndex, this.info, false, 0);
			}
		}
	}

	public void RemoveAllStageButtons()
	{
		this.dataList.Clear();
		Debug.Log("┏RemoveAllStageButtons" + this.movingObjectList.Count);
		for (int i = 0; i < this.movingObjectList.Count; i++)
		{
			UnityEngine.Object.Destroy(this.movingObjectList[i]);
		}
		this.movingObjectList.Clear();
		for (int j = 0; j < this.m_planets.Count; j++)
		{
			// Moving each layer to its max bound restores the starting scroll. For rate-0 layers
			// that bound is 0.
			this.m_planets[j].transform.localPosition = new Vector3(this.max[j], this.m_planets[j].transform.localPosition.y, this.m_planets[j].transform.localPosition.z);
		}
	}

	/// <summary>
	/// Succeeds when the stage ID has a map entry, and hands back that map's resource name for
	/// MainManager.
	/// </summary>
	public static bool CanEnterState(int index, out string mapName, GameObject gameObject, string goToLabMethodName)
	{
		mapName = null;
		GameDB.Plasma_Fusion plasma_Fusion;
		bool flag = AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().fusion_id, out plasma_Fusion);
		GameDB.Maps maps;
		if (AbstractSingleton<GameDB>.Instance.GetData(index, out maps))
		{
			mapName = maps.Resource_Name;
			return true;
		}
		return false;
	}

	public void TouchStageButton(GameObject sender)
	{
		// Ignored after a drag past the threshold, and for filler buttons named 0.
		if (!this.moveUnit)
		{
			int num = int.Parse(sender.name);
			Debug.Log(" touch new stage button " + sender.name);
			if (num != 0)
			{
				string text;
				if (SelectStageUIControl.CanEnterState(num, out text, base.gameObject, "GoToLab"))
				{
					AbstractSingleton<MainManager>.Instance.enteringStage = text;
					AbstractSingleton<MainManager>.Instance.EnterStage(AbstractSingleton<MainManager>.Instance.gameMode);
					Debug.Log(string.Concat(new object[]
					{
						" stageIndex = ",
						text,
						" ",
						AbstractSingleton<MainManager>.Instance.gameMode
					}));
				}
			}
		}
	}

	public void TouchBackButton(GameObject sender)
	{
		Debug.Log("TouchBackButton");
		AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().SwitchScene(LobbyUIControl.SceneType.SCENE_STAGE_LIST, true, false);
	}

	private void GoToLab(bool result)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("OnPublishResult " + result);
		if (result)
		{
			AbstractSingleton<MainManager>.Instance.ChangeScene(2, null, true, true);
		}
	}

	public bool ProcessBackButton()
	{
		return false;
	}

	/// <summary>
	/// The first branch starts a drag on the frame mouse button 0 is seen held. Otherwise the
	/// layers ease toward a target; while dragging, the second block then overrides their positions
	/// directly.
	/// </summary>
	private void Update()
	{
		if (!this.isDragging && Input.GetMouseButton(0))
		{
			this.isDragging = true;
			this.qltest = true;
			this.moveUnit = false;
			// Maps mouse X into a 1280-wide space centred on 0. On a 1920-pixel screen, x = 1440
			// gives (1440 - 960) / 1920 * 1280 = 320.
			this.startPosX = (Input.mousePosition.x - Screen.width * 0.5f) / Screen.width * 1280f;
			this.tempPosX = this.startPosX;
			this.startTime = Time.timeSinceLevelLoad;
			for (int i = 0; i < this.m_planets.Count; i++)
			{
				this.orgX[i] = this.m_planets[i].transform.localPosition.x;
			}
		}
		else
		{
			// Flick speed is the distance divided by the time in hundredths of a second, times
			// 0.9. For example, 200 units in 0.5 s gives 200 / 50 * 0.9 = 3.6, so a rate-1 layer
			// aims 1240 * 3.6 = 4464 units from its release X.
			float num = this.lastPosX / (this.lastTime * 100f) * 0.9f;
			for (int i = 0; i < this.m_planets.Count; i++)
			{
				float num2;
				if (this.qltest)
				{
					num2 = this.m_planets[i].transform.localPosition.x;
				}
				else
				{
					num2 = this.orgX[i] + this.m_contentWidth * num * this.parallaxRates[i];
				}
				float num3 = num2;
				// The bound check uses the current position, not the target, so a layer that
				// passes a bound is pulled back to it on later frames.
				if (this.m_planets[i].transform.localPosition.x > this.max[i])
				{
					num3 = this.max[i];
				}
				else if (this.m_planets[i].transform.localPosition.x < this.min[i])
				{
					num3 = this.min[i];
				}
				Vector3 localPosition = this.m_planets[i].transform.localPosition;
				Vector3 vector = new Vector3(num3, this.m_planets[i].transform.localPosition.y, this.m_planets[i].transform.localPosition.z);
				// Moves the layer 5 * deltaTime of the remaining distance each frame.
				this.m_planets[i].transform.localPosition = Vector3.Lerp(localPosition, vector, 5f * Time.deltaTime / 1F);
			}
		}
		if (this.isDragging)
		{
			float num4 = Definitions.MOVE_DISTANCE_MIN();
			if (Input.GetMouseButton(0))
			{
				this.tempPosX = (Input.mousePosition.x - Screen.width * 0.5f) / Screen.width * 1280f;
				float num5 = this.tempPosX - this.startPosX;
				// Movement below the threshold moves nothing.
				if (Mathf.Abs(num5) > num4)
				{
					this.moveUnit = true;
					for (int i = 0; i < this.m_planets.Count; i++)
					{
						float num6 = num5 * this.parallaxRates[i];
						float num7 = this.orgX[i] + num6;
						// Pushing further past a bound halves the offset and keeps the layer at or
						// beyond that bound, which gives a rubber-band pull.
						if (num6 < 0f && this.m_planets[i].transform.localPosition.x <= this.min[i])
						{
							num6 /= 2f;
							num7 = Mathf.Min(this.orgX[i] + num6, this.min[i]);
						}
						if (num6 > 0f && this.m_planets[i].transform.localPosition.x >= this.max[i])
						{
							num6 /= 2f;
							num7 = Mathf.Max(this.orgX[i] + num6, this.max[i]);
						}
						// The first layer never moves right of 0.
						if (i == 0 && num7 > 0f)
						{
							num7 = 0f;
						}
						Vector3 localPosition = new Vector3(num7, this.m_planets[i].transform.localPosition.y, this.m_planets[i].transform.localPosition.z);
						this.m_planets[i].transform.localPosition = localPosition;
					}
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				this.isDragging = false;
				this.tempPosX = (Input.mousePosition.x - Screen.width * 0.5f) / Screen.width * 1280f;
				this.lastTime = Time.timeSinceLevelLoad - this.startTime;
				this.lastPosX = this.tempPosX - this.startPosX;
				// A release below the threshold leaves no glide. Otherwise the release positions
				// become the base for the glide.
				if (Mathf.Abs(this.lastPosX) < num4)
				{
					this.qltest = true;
				}
				else
				{
					this.qltest = false;
				}
				for (int i = 0; i < this.m_planets.Count; i++)
				{
					this.orgX[i] = this.m_planets[i].transform.localPosition.x;
				}
			}
		}
	}
}
