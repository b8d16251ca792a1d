/*
 * Plays a teleport effect clip on this object and moves a character through it. SetPlayer or
 * PlayForNPC turns the trigger collider off and starts a clip through PlayAnimation. Update then
 * polls that clip and calls AnimationFinished once, when the clip ends. For IN, the finish
 * restores the main camera, hides the scene camera and effect, turns the collider back on and
 * starts the stage. For OUT, finishing the in clip chains the out clip and plays the effect's
 * particles.
 */
using UnityEngine;

public class TeleportObject : MonoBehaviour
{
	private const string ANIMATION_IN = "teleport_in";
	private const string ANIMATION_OUT = "teleport_out";
	
	public enum TeleportUsage
	{
		IN,
		OUT,
		FOR_NPC_IN,
		// A teleport of a cut scene: its clip plays, nothing follows.
		NONE,
	}
	
	public TeleportUsage usage;
	private AbstractLogic playerLogic;
	private GameObject mainCamera;
	public GameObject sceneCamera;
	public GameObject inEffect;
	private AnimationState effectState;
	private bool animationCompleted;
	private bool autoOpenMouth;
	
	public TeleportObject()
	{
		autoOpenMouth = false;
	}
	
	private void Awake()
	{
		// The scene camera starts inactive and the clip stopped, so nothing shows until SetPlayer
		// or PlayForNPC starts a clip.
		sceneCamera.SetActive(false);
		animation.Stop();
	}
	
	private void Start()
	{

	}
	
	private void Update()
	{
		if (effectState != null)
		{
			if (!animationCompleted)
			{
				// A clip counts as done when its time reaches its length or its state is disabled.
				// animationCompleted makes AnimationFinished run once per clip, and PlayAnimation
				// clears it for the next one.
				if (effectState.time >= effectState.clip.length || !effectState.enabled)
				{
					animationCompleted = true;
					AnimationFinished();
				}
			}
		}
	}

	public void PlayForNPC()
	{
		collider.enabled = false;
		playerLogic = null;
		usage = TeleportUsage.FOR_NPC_IN;
		
		PlayAnimation(usage, false);
	}

	public void SetPlayer(AbstractLogic user)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("################################## Set player for teleport #######################");
		collider.enabled = false;
		playerLogic = user;
		
		if (usage == TeleportUsage.IN)
		{
			PlayAnimation(usage, true);
		}
		else
		{
			user.SetColliderEnabled(false);
			// The teleport moves 1.5 units in front of the user and turns to face them. For
			// example, a user at the origin facing +z puts it at (0,0,1.5) facing -z. Then the in
			// clip plays.
			transform.position = user.transform.position + user.transform.forward * 1.5f;
			transform.forward = -user.transform.forward;
		
			PlayAnimation(TeleportUsage.IN, true);
		}
	}
	
	private void PlayAnimation(TeleportUsage use, bool isPlayerExist)
	{
		if (isPlayerExist)
		{
			// Only the local player's character switches to the scene camera. Otherwise mainCamera
			// stays null, and AnimationFinished reports it under IN usage.
			if (playerLogic.GetComponent<NetworkObject>().IsMyCharacter() && use == TeleportUsage.IN)
			{
				mainCamera = GameObject.Find(CONSTANTS.MAIN_CAMERA);
				mainCamera.SetActive(false);
				sceneCamera.SetActive(true);
			}
		}
		
		if (isPlayerExist)
		{
			playerLogic.transform.position = transform.position;
			playerLogic.transform.rotation = transform.rotation;
		}
		
		ActionIndex actionIndex = ActionIndex.Rest;
		
		if (use == TeleportUsage.IN || use == TeleportUsage.FOR_NPC_IN)
		{
			// アニメーションのタグが殆ど表示されないので、直接アニメーションを取得する。
			effectState = animation[ANIMATION_IN];
			if (isPlayerExist)
			{
				actionIndex = ActionIndex.Appear;
			}
			
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_TELEPORT_IN, 0f, 1f);
		}
		else
		{
			// アニメーションのタグが殆ど表示されないので、直接アニメーションを取得する。
			effectState = animation[ANIMATION_OUT];
			if (isPlayerExist)
			{
				actionIndex = ActionIndex.Vanish;
			}
			
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_TELEPORT_OUT, 0f, 1f);
		}

		effectState.wrapMode = WrapMode.Once;
		// Restarting from time 0 with the flag cleared lets Update detect the end of this new
		// clip.
		effectState.time = 0;
		animationCompleted = false;
		bool isPlay = animation.Play(effectState.name);

		// For an NPC, playerLogic is null, so no character action plays. When OUT chains its out
		// clip, isPlayerExist is false but playerLogic is set, so the character plays Rest.
		if (playerLogic)
		{
			playerLogic.PlayAnimation(false, actionIndex, false);
		}
	}
	
	private void EnableCollider()
	{
		collider.enabled = true;
	}
	
	private void AnimationFinished()
	{
		if (effectState != null)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("########## Animation '" + effectState.name);
		}
		
		if (usage == TeleportUsage.IN)
		{
			if (playerLogic == null)
				AlvaTixReporter.ReportException("playerLogic is null in level:" + Application.loadedLevelName, this);
			if (sceneCamera == null)
				AlvaTixReporter.ReportException("sceneCamera is null in level:" + Application.loadedLevelName, this);
			if (mainCamera == null)
				AlvaTixReporter.ReportException("mainCamera is null in level:" + Application.loadedLevelName, this);
			if (inEffect == null)
				AlvaTixReporter.ReportException("inEffect is null in level:" + Application.loadedLevelName, this);
			if (AbstractSingleton<MainManager>.Instance.stageObject == null)
				AlvaTixReporter.ReportException("MainManager.Stage is null in level:" + Application.loadedLevelName, this);

			// The character plays Appear again, then walks to a point 1.5 units in front of the
			// teleport.
			if (playerLogic != null)
			{
				playerLogic.PlayAnimation(false, ActionIndex.Appear, false);
				
				// Rotation
				bool isComplete = playerLogic.GoToPoint(transform.position + transform.forward * 1.5f, Vector3.up, false, false, 0.03f, true);
			}
			
			if (mainCamera != null)
			{
				mainCamera.SetActive(true);
				
				if (autoOpenMouth)
				{
					if (sceneCamera != null)
					{
						CameraSmoothRotate cam = mainCamera.GetComponent<CameraSmoothRotate>();
						if (cam)
						{
							cam.TeleportTo(sceneCamera.transform.position, sceneCamera.transform.rotation);
						}
					}
				}
			}
			
			if (sceneCamera != null)
			{
				sceneCamera.SetActive(false);
			}
			
			if (inEffect != null)
			{
				inEffect.SetActive(false);
			}
			
			// Invoke calls EnableCollider by its name string after 0.5 seconds, so renaming that
			// method silently stops the collider from returning.
			Invoke("EnableCollider", 0.5f);
			
			if (AbstractSingleton<MainManager>.Instance.stageObject != null)
			{
				AbstractSingleton<MainManager>.Instance.stageObject.StartGame();
			}
		}
		else if (usage == TeleportUsage.OUT)
		{
			// Under OUT, only the end of the in clip chains the out clip. When the out clip ends,
			// its name no longer matches, so nothing more happens.
			if (effectState.name == ANIMATION_IN) 
			{
				PlayAnimation(TeleportUsage.OUT, false);

				if (inEffect != null)
				{
					inEffect.SetActive(true);

					ParticleSystem[] particles = inEffect.GetComponentsInChildren<ParticleSystem>();
					foreach (ParticleSystem sys in particles)
					{
						sys.Play();
					}
				}
			}
		}
		else if (usage == TeleportUsage.FOR_NPC_IN)
		{
			// An NPC arrival only hides the scene camera and the effect. It does not touch the
			// main camera or the stage.
			if (sceneCamera != null)
			{
				sceneCamera.SetActive(false);
			}
			
			if (inEffect != null)
			{
				inEffect.SetActive(false);
			}
		}
	}
}
