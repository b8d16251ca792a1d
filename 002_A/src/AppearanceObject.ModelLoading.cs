using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loading a character's resource data and body, applying and hiding the parts of an appearance,
/// the bone look-ups, and the names the pieces and callers give these.
/// </summary>
public partial class AppearanceObject : MonoBehaviour
{
	// The attack effect and effect position a part (a weapon) puts in place of the actions' own,
	// by action offset from ActionObject.ATTACK_EFFECT_INDEX.
	protected string[] mPartEffectResources;
	protected string[] mPartEffectPositions;

	private string mFootstepSound;

	// The character's resource data under the names the pieces use.
	private GameDB.SCharacterResourceData _resource { get { return mCharacterResourceData; } }

	/// <summary>
	/// Loads the named character resource: a new body, its sounds and effects preloaded, and the
	/// first appearance applied when asked. False when the resource is unknown.
	/// </summary>
	public bool LoadModel(string resourceName, bool applyAppearance = true)
	{
		if (string.IsNullOrEmpty(resourceName) || !GameDB.Instance.GetData(resourceName, out mCharacterResourceData))
		{
			Logger.Instance.LOG_WARNING("character resource not found : " + resourceName);
			return false;
		}
		if (mSceneResources == null)
		{
			mSceneResources = MainManager.Instance.sceneResources;
		}
		ResetAppearance();
		_PreloadSound();
		mCurrentAppearanceInx = 0;
		if (applyAppearance && mCharacterResourceData.appearance != null && mCharacterResourceData.appearance.Count > 0)
		{
			ApplyAppearance(mCharacterResourceData.appearance[0]);
		}
		return true;
	}

	// Loading under the names the callers use.
	public bool LoadResources(string resourceName, bool applyAppearance = true) { return LoadModel(resourceName, applyAppearance); }
	public bool Setup(string resourceName, bool applyAppearance = true) { return LoadModel(resourceName, applyAppearance); }
	public bool ChangeBodyObject(string resourceName, bool applyAppearance = true) { return LoadModel(resourceName, applyAppearance); }

	/// <summary>
	/// The current appearance applied again.
	/// </summary>
	public void RefreshAppearance()
	{
		if (mCharacterResourceData.appearance != null && mCurrentAppearanceInx >= 0 && mCurrentAppearanceInx < mCharacterResourceData.appearance.Count)
		{
			ApplyAppearance(mCharacterResourceData.appearance[mCurrentAppearanceInx]);
		}
	}

	public void ChangeAppearance(int index) { SetAppearance(index); }
	private void _ApplyAppearance(GameDB.SAppearance appearance, float bodyScale) { ApplyAppearance(appearance, bodyScale); }
	private void _ApplyEquipObjectList(GameDB.SAppearancePart part, bool refresh) { ApplyResourcePart(part, refresh); }

	/// <summary>
	/// The body exists (it is made when missing).
	/// </summary>
	private void assert_body()
	{
		RefreshAppearanceList();
		if (resourceBody == null)
		{
			CreateBody();
		}
	}

	/// <summary>
	/// Shows a part: the objects it lists are made under the body (a pooled one is taken from the
	/// pool), skinned ones bound to the body's bones, and recorded under the part's name; a part
	/// shown before under that name is taken off first. A part that carries attack effects puts
	/// them in place of the actions' own.
	/// </summary>
	public void ApplyResourcePart(GameDB.SAppearancePart part, bool refresh = true)
	{
		assert_body();
		if (mChangedPart.ContainsKey(part.partName))
		{
			ChangePartResource(part.partName, false);
		}

		UsingPart record = new UsingPart();
		record.resourcePartName = part.name;
		record.objectList = new List<string>();

		if (part.resourceList != null)
		{
			foreach (GameDB.SObjectShown file in part.resourceList)
			{
				if (string.IsNullOrEmpty(file.resourcePath))
				{
					continue;
				}
				string key;
				GameObject instance = _GetShownObject(file.resourcePath, out key);
				if (instance == null)
				{
					SceneResources.PoolObject pooled;
					if (mPool != null && mPool.TryGetValue(file.resourcePath, out pooled) && pooled.obj != null)
					{
						instance = pooled.obj;
						mPool.Remove(file.resourcePath);
					}
					else
					{
						GameObject prefab = _GetPrefab(file.resourcePath);
						if (prefab == null)
						{
							Logger.Instance.LOG_ERROR("part resource not found : " + file.resourcePath);
							continue;
						}
						instance = Instantiate(prefab) as GameObject;
					}
					instance.name = key;
					Transform parent = resourceBody.transform;
					if (!string.IsNullOrEmpty(file.attachPoint))
					{
						Transform point = GetBoneByName(file.attachPoint);
						if (point != null)
						{
							parent = point;
						}
					}
					instance.transform.parent = parent;
					instance.transform.localPosition = Vector3.zero;
					instance.transform.localRotation = Quaternion.identity;
					instance.transform.localScale = Vector3.one;
					if (file.skinning)
					{
						foreach (SkinnedMeshRenderer smr in instance.GetComponentsInChildren<SkinnedMeshRenderer>())
						{
							_CopySkinnedMesh(smr, resourceBody);
						}
					}
					mShownObject[key] = instance;
				}
				instance.SetActive(true);
				record.objectList.Add(key);
				ReplaceTexture(file.resourcePath);
			}
		}
		mChangedPart[part.partName] = record;

		if (part.effectResource != null)
		{
			mPartEffectResources = part.effectResource;
			mPartEffectPositions = part.effectPosition;
		}

		if (refresh)
		{
			assert_prepareNodeMap(true);
		}
	}

	/// <summary>
	/// Takes a part off: its objects go and its record is dropped.
	/// </summary>
	public void HidePart(string partName)
	{
		if (mChangedPart != null && mChangedPart.ContainsKey(partName))
		{
			ChangePartResource(partName, false);
		}
	}

	/// <summary>
	/// The bones are looked up again after the parts changed.
	/// </summary>
	public void ReLinkBones()
	{
		assert_prepareNodeMap(true);
	}

	/// <summary>
	/// Every object under the body by its name (the first of a name wins).
	/// </summary>
	private void PrepareNodeMapBody(Transform node)
	{
		if (!mNodeMap.ContainsKey(node.name))
		{
			mNodeMap[node.name] = node;
		}
		foreach (Transform child in node)
		{
			PrepareNodeMapBody(child);
		}
	}

	public Transform GetBoneByName(string boneName) { return getNodeMap(boneName); }
	private Transform _FindBone(string boneName) { return getNodeMap(boneName); }

	/// <summary>
	/// The first object named name under root (root itself included), searched depth first.
	/// </summary>
	public static Transform FindChildRecurse(string name, Transform root)
	{
		if (root == null)
		{
			return null;
		}
		if (root.name == name)
		{
			return root;
		}
		foreach (Transform child in root)
		{
			Transform found = FindChildRecurse(name, child);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static Transform FindBone(string name, Transform root) { return FindChildRecurse(name, root); }
	public static Transform GetNode(string name, Transform root) { return FindChildRecurse(name, root); }

	/// <summary>
	/// Puts the object and, when asked, everything under it in the layer.
	/// </summary>
	public void SetLayerOnAllChildren(int layer, bool includeChildren = true)
	{
		SetLayer(gameObject, layer, includeChildren);
	}

	private static void SetLayer(GameObject obj, int layer, bool includeChildren)
	{
		obj.layer = layer;
		if (includeChildren)
		{
			foreach (Transform child in obj.transform)
			{
				SetLayer(child.gameObject, layer, true);
			}
		}
	}

	/// <summary>
	/// A camera that shows a character model in a screen: made under parent with its anchor, where
	/// the model is put; the anchor is returned.
	/// </summary>
	public static Transform createCamera(string name, Transform parent)
	{
		GameObject cameraObject = new GameObject("CharacterCamera" + name);
		cameraObject.transform.parent = parent;
		cameraObject.transform.localPosition = Vector3.zero;
		cameraObject.transform.localRotation = Quaternion.identity;
		cameraObject.transform.localScale = Vector3.one;
		cameraObject.AddComponent<Camera>();

		GameObject anchor = new GameObject("CharacterAnchor" + name);
		anchor.transform.parent = cameraObject.transform;
		anchor.transform.localPosition = Vector3.forward;
		anchor.transform.localRotation = Quaternion.identity;
		anchor.transform.localScale = Vector3.one;
		return anchor.transform;
	}

	public void SetFootstepSound(string sound) { mFootstepSound = sound; }

	/// <summary>
	/// Preloads a character resource's effects and sounds (_PreloadSound).
	/// </summary>
	public static void InsertNewEffectForPreload(ref GameDB.SCharacterResourceData data, SceneResources resources)
	{
		_PreloadSound(ref data, resources);
	}

	// Under the names the logics and world objects use.
	public bool Initialize(string resourceName, bool applyAppearance = true) { return LoadModel(resourceName, applyAppearance); }
	/// <summary>The loaded resource shows another of its appearances (a broken jail's).</summary>
	public void Initialize(int appearanceIndex) { SetAppearance(appearanceIndex); }
	public Transform FindNode(string nodeName) { return getNodeMap(nodeName); }
	public void AddSkillResource(ActionObject actionObject, ActionIndex actionIndex, GameDB.SAttackResource resource) { SetupActionAnimation(actionObject, actionIndex, resource); }
	public void SetupSkillActionAnimation(ActionObject actionObject, ActionIndex actionIndex, GameDB.SAttackResource resource) { SetupActionAnimation(actionObject, actionIndex, resource); }
	public void SetEnableObjects(bool enable) { SetBodyActive(enable); }

	/// <summary>
	/// The sound a prop makes when it opens (breaks): its resource's death sound.
	/// </summary>
	public string GetOpenSound() { return GetDeathSound(); }

	/// <summary>
	/// The body's bones are looked up once now, so a mesh fixed later finds them.
	/// </summary>
	public void CacheResourceData() { assert_prepareNodeMap(true); }

	/// <summary>
	/// After a load: the appearances' shown objects are pooled ahead.
	/// </summary>
	public void DoAfterLoad() { ApplyPrepool(); }

	/// <summary>
	/// A revived character shows its first appearance again.
	/// </summary>
	public void SetRespawnPcAppearance() { SetAppearance(0); }

	/// <summary>
	/// The kind of object the body is (its HP bar follows it); set on the object's view.
	/// </summary>
	public int objectType;

	public int GetObjectType() { return objectType; }

	/// <summary>
	/// A mob's look follows its HP again (after its HP was set).
	/// </summary>
	public void ApplyChangeMobResource() { UpdateHPAppearance(); }

	/// <summary>
	/// The body is taken away, so a range preview shows nothing of it.
	/// </summary>
	public void DestroyForInitializeRangeShowProp()
	{
		if (GetResourceBody() != null)
		{
			Definitions.Destroy(resourceBody);
			resourceBody = null;
		}
	}

	/// <summary>
	/// The look an NPC's equipment gives: its resource is loaded with its first appearance.
	/// </summary>
	public bool ChangeAppearanceByEquipInfo(string resourceName, bool lobbyOnly) { return LoadModel(resourceName, true); }

	/// <summary>
	/// Puts on the parts of an item (its resource list), as a worn item shows them.
	/// </summary>
	public void AddItemData(int itemID, bool refresh)
	{
		GameDB.Items item;
		if (itemID == 0 || !GameDB.Instance.GetData(itemID, out item) || item.ResourceList == null)
		{
			return;
		}
		foreach (string resource in item.ResourceList)
		{
			GameDB.SAppearancePart part;
			if (GameDB.Instance.GetData(resource, out part))
			{
				ApplyResourcePart(part, refresh);
			}
		}
	}
}
