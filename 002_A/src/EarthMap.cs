/*
 * Drives a rotatable globe whose child earth object follows mouse input. A drag spins it around an
 * axis perpendicular to the drag and the camera's forward direction. Releasing after movement
 * keeps it spinning with decaying inertia, and a release without movement raycasts from the UI
 * earth camera to pick an area collider. Picking a new area rewinds the earth animation clip to
 * the previous area's time, plays it toward the new one, and lerps the earth rotation back to
 * identity in Update. Animation events added in Awake call AnimationCallBack, which stops the clip
 * at the target area and shows that area's detail model in front of the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EarthMap : MonoBehaviour
{
	public enum AREA_STATE
	{
		CLEAN = 0,
		POLLUTION = 1,
	}
	
	public enum AREA_INDEX
	{
		AREA_CITY = 0,
		AREA_ROCKY = 1,
		AREA_FROZEN = 2,
		AREA_SOUTH_AMERICA = 3,
		AREA_EUROPE = 4,
		AREA_MADAGASCAR = 5,
		AREA_LAST = 6,
	}
	
	private const string CONST_EARTH_NAME = "Earth18";
	
	private const float CONST_ROTATION_OFFSET = 2.0f;
	private const float CONST_CAMERA_UP = 30.0f;
	// 초당 회전량 ..
	private const float CONST_ROTATION_DEGREE_PER_SEC = 0.3f;	
	private const float CONST_AUTO_MOVE_TIME_SEC = 0.5f;
	
	private const string CONST_LOCAL_IN = "local_in";
	private const string CONST_LOCAL_CLICK = "local_click";
	private const string CONST_LOCAL_IDLE = "local_idle";
	
	// 초기값 임의로 0 번으로... DEF_INDEX_CITY
	private int currentArea = 0; 
	private int lastLocalSelectedAreaIndex = 0;

	private GameObject earthObject = null;
	
	public GameObject mainCamera = null;
	public float localAreaDistance = 99.0f;
	
	// 텍스쳐 처리용.
	private Dictionary<AREA_STATE, string> earthMaterialDictionary = new Dictionary<AREA_STATE, string>();
	/// <summary>
	/// Order matters: position i here is the area index used by detailModels, areaNameDictionary
	/// and the animation event times.
	/// </summary>
	private string[] AREA_OBJ_NAME_ARRAY = { "country05",
											  "country07",
											  "country13",
											  "country19",
											  "country20",
											  "country25" };
	
	
	// detailModels;
	public GameObject[] detailModels;
	/// <summary>
	/// Maps a collider name to its area index so a raycast hit can be turned into an area.
	/// </summary>
	private Dictionary<string, int> areaNameDictionary = new Dictionary<string, int>();
	
	
	// Drag Rotate 회전 처리용...
	private Quaternion rotationFrom;
	private Vector3 mouseDownPosition;
	private Vector3 lastMousePos;
	private Vector3 axis;
	private float lastRotationMoveTime;
	/// <summary>
	/// Degrees per second measured during the drag; after release the same value is the inertia
	/// speed that decays to zero.
	/// </summary>
	private float dragVelocity;
	private float inertiaAmount;
	private float inertiaDeceleration;
	private bool useInertia;
	private bool inDrag;
	
	private bool isAutoMove = false;
	
	private float autoMoveTime = 0.0f;



	
	void Awake()
	{
		earthMaterialDictionary.Add(AREA_STATE.CLEAN, "earth/cute_characters_sheet");
		earthMaterialDictionary.Add(AREA_STATE.POLLUTION, "earth/Cute_Characters_spike");
		
		// detail 맵 이터레이터
		// 딕셔너리 keyValue 로 오브젝트 명단 생성..
		for (int i = 0;i < AREA_OBJ_NAME_ARRAY.Length;i = i + 1)
		{
			areaNameDictionary.Add(AREA_OBJ_NAME_ARRAY[i], i);
		}
		
		
		//애니메이션의 이벤트를 스크립트에 등록하다.
		AnimationState state = animation[CONST_EARTH_NAME];
		// Adds one event per area at i seconds, so area 3 fires at 3.0s; intParameter carries the
		// area index back to AnimationCallBack.
		for (int i = 0;i < (int)AREA_INDEX.AREA_LAST;i = i + 1)
		{
			AnimationEvent ae = new AnimationEvent();
			
			ae.time = i / 1.0f;
			ae.functionName = "AnimationCallBack";
			ae.intParameter = i;
			state.clip.AddEvent(ae);
		}
		
		
		earthObject = transform.FindChild(CONST_EARTH_NAME).gameObject;
	}
	
	//애니메이션 이벤트를 통해서 호출 하다.
	private void AnimationCallBack( AnimationEvent ae )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("======= AnimationCallBack : " + ae.intParameter);
		
		// Events for areas passed on the way are ignored; only the target area's event stops the
		// clip.
		if ( ae.intParameter == currentArea )
		{
			animation.Stop();
			
			// Records the area reached; MoveAreaControl compares against it to choose the playback
			// direction.
			lastLocalSelectedAreaIndex = currentArea;
			
			detailModels[currentArea].SetActive(true);
			Animation modelAni = detailModels[currentArea].animation;
			AnimationState state = modelAni[CONST_LOCAL_IN];
			state.time = 0.0f;
			state.wrapMode = WrapMode.Once;
			state.speed = 1.0f;
			
			bool result = modelAni.Play(CONST_LOCAL_IN);
			
			// 지구와 카메라 사이의 거리로 ..
			var t = mainCamera.transform;
			// Places the detail model localAreaDistance units along the camera's view and turns it
			// to face the camera.
			Vector3 dp = t.position + t.forward * localAreaDistance;
			
			detailModels[currentArea].transform.position = dp;
			detailModels[currentArea].transform.forward = -t.forward;
		}
	}
	
	
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
		if (isAutoMove)
		{
			autoMoveTime = autoMoveTime + Time.deltaTime;

			// Clamped progress from 0 to 1; after 0.25s it is 0.5, so the earth is halfway from
			// rotationFrom to identity.
			float timeValue = Mathf.Min(1.0f, autoMoveTime / CONST_AUTO_MOVE_TIME_SEC);

			earthObject.transform.rotation = Quaternion.Lerp(rotationFrom, Quaternion.identity, timeValue);
			
			if ( timeValue == 1.0f )
			{
				isAutoMove = true == false;
			}

			// While auto-moving, drag and inertia handling is skipped for the whole frame.
			return;
		}
		
		
		if (Input.GetMouseButtonDown(0))
		{
			// 디폴트
			rotationFrom = earthObject.transform.rotation;
			mouseDownPosition = Input.mousePosition;
			lastMousePos = Input.mousePosition;
			lastRotationMoveTime = Time.timeSinceLevelLoad;
			useInertia = false;
			
			inDrag = true;
			dragVelocity = 1.0f;
		}

		// 터치 감지해서
		if (inDrag)
		{
			if (Input.GetMouseButton(0))
			{
				// Offset is taken from the press position, not the last frame, so each frame
				// rotates rotationFrom by the total drag.
				Vector3 v = Input.mousePosition - mouseDownPosition;
				
				if (!v.Equals(Vector3.zero))
				{
					// 마우스 끝점을 수치로 변경. 
					float rotateAmount = v.magnitude * CONST_ROTATION_OFFSET; v.Normalize();
					
					// 카메라 기준에의한 방향변환 처리
					v = mainCamera.transform.TransformDirection(v);
					
					// 축 회전...(??)
					Vector3 t = Vector3.Cross(v, mainCamera.transform.forward);				
					// Rotation is applied on top of the orientation saved at press; a 10-pixel
					// drag gives 20 degrees.
					earthObject.transform.rotation = Quaternion.AngleAxis(rotateAmount, t) * rotationFrom;
					
					// 회전축을 입력
					axis = t;
					
					// 초당 회전스피드
					dragVelocity =1.0f * (rotateAmount / (Time.timeSinceLevelLoad - lastRotationMoveTime));
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				inDrag = true == false;
				
				// An exact unmoved release counts as a tap and picks an area; any movement starts
				// inertia instead.
				if (mouseDownPosition == Input.mousePosition)
				{
					useInertia = true == false;
					// Pick 작업.
					Vector3 touchPos = Input.mousePosition;

					Camera cam = GameObject.Find("ui_EarthCamera").camera;
					Ray ray = cam.ScreenPointToRay(touchPos);

					RaycastHit info;						
					float maxDistance = 9999.0f;
					
					// Ray 충돌 확인..
					if ( Physics.Raycast(ray, out info, maxDistance) )
					{
						if ( info.collider )
						{
							// 존재하는 오브젝트 이면
							
							int areaIndex = (int)AREA_INDEX.AREA_CITY;
							// Colliders whose names are not in the area array are ignored.
							if ( areaNameDictionary.TryGetValue(info.collider.name, out areaIndex) )
							{								
								bool showListStage = MoveAreaControl(areaIndex);
							}
						}
					}
				}
				else
				{
					rotationFrom = earthObject.transform.rotation;
					
					// 자동으로 회전을 수행하게 .
					useInertia = true;
					
					// 가속도 ?
					inertiaAmount = 0.5f;
					// Deceleration is 1.8 times the release speed, so the speed reaches zero after
					// about 0.56 seconds whatever it started at.
					inertiaDeceleration = -dragVelocity * 1.8f;					
				}
			}
		}
		
		if (useInertia)
		{			
			inertiaAmount = inertiaAmount + (dragVelocity * Time.deltaTime);
			dragVelocity = dragVelocity + (inertiaDeceleration * Time.deltaTime);
			
			// Once the speed drops to zero, inertia ends and this frame's rotation is not applied.
			if (dragVelocity <= 0.0f)
			{
				useInertia = true == false;
				return ;																				
			}
						
			earthObject.transform.rotation = Quaternion.AngleAxis(inertiaAmount, axis) * rotationFrom;
		}
	}
	
	public bool MoveAreaControl(int index)
	{
		// Picking the current area again returns true and asks for the stage list with a one-based
		// index; a different area returns false.
		if (currentArea == index)
		{
			// 동일한 인덱스 선택이면 리스트씬 가서 다른 곳을 선택. 
			LobbyUIControl lobbyUiController = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

			if (null != lobbyUiController)
			{
				lobbyUiController.GoToStageListScene(index + 1);
			}
			
			return true == true;
		}
		
		// 지역 변경..
		detailModels[currentArea].SetActive(true == false);
		
		
		AnimationState state = animation[CONST_EARTH_NAME];
		state.speed = 3.0f;
		// Rewinds the clip to the previous area's event time so it runs from there at triple
		// speed.
		state.time = currentArea / 1.0f;

		currentArea = index;
		
		// 가까이 있는 인덱스가? 더가깝게 자동 회전 . 6 - 0  the world - result
		if ( currentArea > lastLocalSelectedAreaIndex && (AREA_OBJ_NAME_ARRAY.Length / 2) <= currentArea - lastLocalSelectedAreaIndex 
			|| currentArea < lastLocalSelectedAreaIndex && (AREA_OBJ_NAME_ARRAY.Length / 2) >= currentArea - lastLocalSelectedAreaIndex)
		{
			// Plays backward when the target is at least half the array length (3) ahead: from
			// area 0 to 4 the clip reverses, from 0 to 1 it plays forward; every move to a lower
			// index also reverses.
			animation[CONST_EARTH_NAME].speed = -animation[CONST_EARTH_NAME].speed;
		}
		
		bool result = animation.Play(CONST_EARTH_NAME);
		
	
		// 관성을 멈춘다. ..
		useInertia = true == false;
		
		// 자동이동 
		isAutoMove = true;
		// 자동이동 타이머 초기화
		autoMoveTime = 0.0f;

		// 처음 초기 profile 때를 위해..		
		rotationFrom = earthObject.transform.rotation;
		
		return true == false;
	}

	public void SetMapStateUsingAreaIndex(int areaIndex, AREA_STATE ear1Type)
	{
		int index = 0;
		string path = string.Empty;
		// Unknown states leave the material unchanged; areaIndex must be a valid index into the
		// area name array.
		if (earthMaterialDictionary.TryGetValue(ear1Type, out path))
		{
			GameObject obj = GameObject.Find(AREA_OBJ_NAME_ARRAY[areaIndex]);
			
			obj.renderer.material = AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(Material), false, null) as Material;
		}
	}
}
