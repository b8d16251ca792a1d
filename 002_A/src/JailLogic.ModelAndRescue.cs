using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jail's components under the names the pieces use, and what the partners and the player do
/// with a jail.
/// </summary>
public partial class JailLogic : AbstractLogic
{
	protected Parameter health { get { return parameter; } }
	protected AppearanceObject appearance { get { return appearanceObject; } }
	protected NetworkObject comnetwork { get { return networkObject; } }

	/// <summary>
	/// The node names of the jail's model.
	/// </summary>
	public static class ModelManager
	{
		public const string BONE_CAMERA = "Bone_Camera";
	}

	/// <summary>
	/// How long a broken jail stays before it goes.
	/// </summary>
	public static class AM
	{
		public const float OBJECT_KILL_DELAY = 1f;
	}

	/// <summary>
	/// How long the rotating parts of a failed jail turn, and how fast.
	/// </summary>
	private const float ROTATION_DEGREES_PER_SECOND = 360f;

	private bool prisonersPosed;

	/// <summary>
	/// The component, with an error logged when it is missing and asserting is asked for.
	/// </summary>
	private T GetComponentOrFail<T>(bool assert) where T : Component
	{
		T component = GetComponent<T>();
		if (component == null && assert)
		{
			Logger.Instance.LOG_ERROR("JailLogic: no " + typeof(T).Name + " on " + name);
		}
		return component;
	}

	/// <summary>
	/// The jail's model, made from the prefab under the jail.
	/// </summary>
	private GameObject MakeModelWithResource(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject model = (GameObject)Instantiate(prefab);
		model.transform.parent = GetTransform();
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
		return model;
	}

	/// <summary>
	/// Turns the jail's parts for the time given.
	/// </summary>
	private void SetRotationAnimation(int rotationTag, float duration)
	{
		StartCoroutine(RotateModel(duration));
	}

	private IEnumerator RotateModel(float duration)
	{
		float endTime = Time.time + duration;
		while (Time.time < endTime)
		{
			GetTransform().Rotate(0f, ROTATION_DEGREES_PER_SECOND * Time.deltaTime, 0f);
			yield return null;
		}
	}

	/// <summary>
	/// The prisoners stand in the jail's idle pose, once, while the jail holds them.
	/// </summary>
	private void PrepareJailAnimation()
	{
		if (prisonersPosed || prisonerList == null || IsDead())
		{
			return;
		}
		foreach (GameObject prisoner in prisonerList)
		{
			ActionObject action = prisoner != null ? prisoner.GetComponent<ActionObject>() : null;
			if (action != null)
			{
				ActionObject.SetActionResult result = action.SetAction(ActionIndex.JAIL_IDLE, true, true, 0f, true, 1f, null, 0.25f, 1f, 0, null, 0f);
			}
		}
		prisonersPosed = true;
	}

	/// <summary>
	/// The target is held in the jail: it joins the prisoners and is locked.
	/// </summary>
	public void BlockTarget(GameObject target)
	{
		List<GameObject> prisoners = prisonerList != null ? new List<GameObject>(prisonerList) : new List<GameObject>();
		if (!prisoners.Contains(target))
		{
			prisoners.Add(target);
		}
		prisonerList = prisoners.ToArray();
		prisonersPosed = false;
		AbstractLogic logic = target.GetComponent<AbstractLogic>();
		if (logic != null)
		{
			logic.Lock(true, gameObject);
		}
	}

	/// <summary>
	/// A partner found the jail: its detection sound plays at the jail.
	/// </summary>
	public void DetectJail(GameObject sound)
	{
		if (sound == null)
		{
			return;
		}
		sound.transform.parent = GetTransform();
		sound.transform.localPosition = Vector3.zero;
		Destroy(sound, CONSTANTS.STAGE_JAIL_MISSION_NOTICE_TIME);
	}

	/// <summary>
	/// A partner opens the jail: it breaks and its prisoners go free.
	/// </summary>
	public void DoRescue(AbstractLogic rescuer)
	{
		ReceiveAttack(rescuer);
	}

	/// <summary>
	/// Whether the jail is already broken.
	/// </summary>
	public bool IsHavingStatus()
	{
		return health.GetHP() <= 0;
	}
}
