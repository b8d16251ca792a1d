/*
 * Plays a cut scene. PlayLookNPCScene stores the finish callback and starts the PlayBody
 * coroutine. After an optional wait, PlayBody hides the canvas, shows the scene camera and
 * effects, and plays a clip that holds at its end. Update watches that clip each frame, and once
 * its time reaches the clip length, NotifyFinished undoes the camera, canvas and effect changes,
 * clears the stage's cut-scene flag and calls the callback. Subclasses can add more playback in
 * PlayOther.
 */
using UnityEngine;
using System.Collections;

public class CutSceneController : MonoBehaviour
{
	public GameObject sceneCamera;			// cut scene 카메라.

	public Animation jailAnim;
	public string jailAnimation;

	private GameObject mainCamera;	
	private AnimationState animationState = null;	
	private bool endAnimation = false;
	public bool disableWhenFinished = false;
	protected float _waitTime;

	public GameObject[] effectList;		
	
	//Editor
	public float fov = 60;	
	
	CallbackHandler callback = null;
	
	protected virtual void Awake ()
	{
		mainCamera = GameObject.Find(CONSTANTS.MAIN_CAMERA); 
	}
	
	protected virtual void Start() {				
		if(mainCamera == null) {
			mainCamera = GameObject.Find(CONSTANTS.MAIN_CAMERA); 
		}							
	}

	void Update()
	{	
		if(endAnimation == false)
		{
			if(animationState != null)
			{			
				// Ending is detected by polling, because WrapMode.ClampForever holds at the clip end;
				// endAnimation makes NotifyFinished run only once per play.
				if((animationState.time >= animationState.clip.length) && (endAnimation == false))
				{
					endAnimation = true;	
					NotifyFinished();		
				}			
			}
		}	
	}
	
	IEnumerator PlayBody()
	{
		// The wait is used only when _waitTime is above 0.5 seconds, so a value of 0.4 starts the
		// scene at once.
		if(_waitTime > 0.5f)
		{			
			yield return new WaitForSeconds(_waitTime);
		}

		StageObject _stageObject = StageObject.GetGlobalInstance();					
		_stageObject.CanvasEnable(false);
		//cut scene 카메라 활성화 & 카메라 변경.
		sceneCamera.SetActive (true);
		sceneCamera.camera.fieldOfView = fov;

		if(effectList != null)
		{
			foreach( GameObject _item in effectList)
			{
				if(_item != null)
				{
					_item.SetActive(true);
				}
			}			
		}		
		
		jailAnim.cullingType = AnimationCullingType.AlwaysAnimate;
		AnimationState animationState;
		// If jailAnimation is empty, or names no state, the state of the component's default clip
		// is used.
		if(string.IsNullOrEmpty(jailAnimation))
			animationState = null;
		else
			animationState = jailAnim[jailAnimation];
		
		if(animationState == null) {
			 animationState = jailAnim[jailAnim.clip.name];			
		}
		
		animationState.wrapMode = WrapMode.ClampForever;
		// Resetting time to 0 makes each replay start from the first frame.
		animationState.time = 0.0f;
		
		// Update polls this field, and clearing endAnimation lets a replay finish again.
		this.animationState = animationState;	
		endAnimation = false;
		
		bool st = jailAnim.Play(animationState.name);
		
		PlayOther();

		AbstractLogic _localPlayer = _stageObject.GetMyPlayer();
		_localPlayer.CollisionActive(true);
		_localPlayer.SetNavigationMoveAnimation(true, ActionIndex.IDLE, true);		
	}
	
	protected virtual void PlayOther()
	{
		
	}

	public void PlayLookNPCScene(CallbackHandler finishHandler = null)
	{
		// If the main camera is inactive, nothing starts and finishHandler is never called.
		if(mainCamera.activeInHierarchy == false)
		{			
			// 메인 카메라가 컷씬 연출의 전제 조건.
			Logger.Instance.DE_LOG("cutscene skip");
			return;
		}
		callback = finishHandler;
		
		Logger.Instance.DE_LOG("CUT START 00");
		// The coroutine is stopped and started by name, so a repeat call restarts the scene
		// instead of running two copies.
		StopCoroutine("PlayBody");
		Coroutine cor = StartCoroutine("PlayBody");
		
		StageObject.GetGlobalInstance().NowCutScene(true);
	}

	private void NotifyFinished()
	{
		Logger.Instance.DE_LOG("CUT END 00");		
		sceneCamera.SetActive (false);
		StageObject _stageObject = StageObject.GetGlobalInstance();
		
		_stageObject.CanvasEnable(true);
		if(effectList != null)
		{
			foreach( GameObject _item in effectList)
			{
				if(_item != null)
				{
					_item.SetActive(false);
				}
			}			
		}
		
		AbstractLogic _localPlayer = _stageObject.GetMyPlayer();								
		_localPlayer.SetNavigationMoveAnimation(true, ActionIndex.IDLE, true);		
		_stageObject.NowCutScene(false);		

		// Disabling the component also stops the polling in Update.
		if(disableWhenFinished == true)				
			enabled = false;		
		
		if(callback != null)
		{
			callback.Callback(true);
		}
	}
}
