/*
 * Builds and swaps a character's visible parts under a single child body object, using the
 * appearance data in mCharacterResourceData. Awake takes the scene resources and calls
 * RefreshAppearanceList, which creates the part dictionaries on first use and then finds or
 * creates the body child. ResetAppearance clears that state and destroys the body so the same
 * refresh can rebuild it. ApplyPrepool and _PreloadSound walk every appearance's parts to
 * pre-instantiate or queue their resources. ChangePartResource either reapplies a part from the
 * current appearance or detaches its shown objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class AppearanceObject : MonoBehaviour
{
	public GameObject resourceBody;
	/// <summary>
	/// Keyed by part name, as ChangePartResource looks it up; each record's objectList holds keys
	/// into mShownObject.
	/// </summary>
	private Dictionary<string, UsingPart> mChangedPart; // part용 오브젝인 <파일 이름, 리소스>
	/// <summary>
	/// Keys come from _GetFileName, so they are file names without folder or extension.
	/// </summary>
	private Dictionary<string, GameObject> mShownObject; // 보여지는 오브젝트 <파일 이름, 리소스>
	private GameDB.SCharacterResourceData mCharacterResourceData;
	/// <summary>
	/// Both cached lists are dropped on reset and whenever the body part changes.
	/// </summary>
	private string[] mCachedShowList = null;
	private string[] mCachedHideList = null;
	private Parameter mParameter = null; //for script
	private Dictionary<string, string> mActorPrefix; //파츠별 프리픽스를 가진다
	private SceneResources mSceneResources;

	private Dictionary<string, Transform> mPart;
	private AudioSource mVoice;
	private int mAppearanceInx;
	private string mRagdollString = string.Empty;
	/// <summary>
	/// Unlike mShownObject, this pool is keyed by the full resource path.
	/// </summary>
	private Dictionary<string, SceneResources.PoolObject> mPool;
	/// <summary>
	/// Starts at 0, so a first SetAppearance(0) returns at once without applying anything.
	/// </summary>
	private int mCurrentAppearanceInx = 0;

	public float dashAnimationLength = 2f;

	private List<object> mReservedObjects = new List<object>();

	public int GetAppearanceInx()
	{
		return mAppearanceInx;
	}

	public void RefreshAppearanceList(bool noBody = false)
	{
		// The dictionaries are null only before the first call or after ResetAppearance, so any
		// other call does nothing.
		if (mShownObject == null)
		{
			mChangedPart = new Dictionary<string, UsingPart>();
			mShownObject = new Dictionary<string, GameObject>();

			resourceBody = null;
			if (!noBody)
			{
				// Reuses an existing body child. With noBody the lookup is skipped, and CreateBody
				// makes a new body even if one already exists.
				Transform body = transform.FindChild(Definitions.RESOURCE_BODY_NAME_PREFIX);
				if (body != null)
				{
					resourceBody = body.gameObject;
				}
			}

			CreateBody();
		}
	}

	void ApplyBodyScale(float scale = 0)
	{
		if (resourceBody)
		{
			// A scale of 0 means use the data's scale, and a data scale of 0 means 1. For example,
			// data scale 1.5 gives (1.5, 1.5, 1.5).
			if (scale == 0)
			{
				scale =  mCharacterResourceData.scale == 0 ? 1 : (float)mCharacterResourceData.scale;
			}

			resourceBody.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	void CreateBody()
	{
		if (resourceBody == null)
		{
		    resourceBody = new GameObject(Definitions.RESOURCE_BODY_NAME_PREFIX);

			resourceBody.transform.parent = transform;

		    resourceBody.transform.localPosition = Vector3.zero;
		    resourceBody.transform.localRotation = Quaternion.identity;
		    resourceBody.transform.localScale = Vector3.one;
		}

		// A new or found body always starts at unit scale here, whatever the data scale is.
		ApplyBodyScale(1);
	}

	void Awake()
	{
		mSceneResources = MainManager.Instance.sceneResources;
		RefreshAppearanceList(false);
	}
	
	void Start () 
	{
	}

	public void ShowAppearEffect()
	{
		if (! string.IsNullOrEmpty(mCharacterResourceData.appearEffect))
		{
			ActionObject action = GetComponent<ActionObject>();
			if (action != null)
			{
				// Wraps the appear effect as a world-placed attack resource that lasts 3 seconds.
				GameDB.SAttackResource attackOrigin = new GameDB.SAttackResource();
				attackOrigin.Init();
				attackOrigin.placeOnWorld = true;
				attackOrigin.effectResource = mCharacterResourceData.appearEffect;
				attackOrigin.duration = 3f;
				action.ShowSkillEffectBody(ref attackOrigin, GameDB.ActionDurationType.TIMING, 0, null, null);
			}
		}
	}

	public string GetDeathSound()
	{
		return mCharacterResourceData.deathSound;
	}

	public GameObject GetResourceBody()
	{
		// Looks the body up lazily, so callers get it even when the cached field has not been
		// filled yet.
		if (resourceBody == null)
		{
			Transform body = transform.FindChild(Definitions.RESOURCE_BODY_NAME_PREFIX);
			if (body != null)
			{
				resourceBody = body.gameObject;
			}
		}
		return resourceBody;
	}

	public void SetBodyActive(bool active)
	{
		if (resourceBody)
		{
			resourceBody.SetActive(active);
		}
	}

	public void HideParts(string[] exceptionPartList)
	{
		// Works on a copy so that removing the exceptions leaves mChangedPart intact; exception
		// names that are not present are simply ignored.
		Dictionary<string, UsingPart> changed = new Dictionary<string, UsingPart>(mChangedPart);
		foreach (string s in exceptionPartList)
		{
			bool remove = changed.Remove(s);
		}
		
		foreach (KeyValuePair<string, UsingPart> it in changed)
		{
			foreach (string file in it.Value.objectList)
			{
				mShownObject[file].SetActive(false);
			}
		}
	}

	public void ResetAppearance()
	{
		// Nulling mShownObject is what lets the RefreshAppearanceList call below rebuild the
		// state.
		mShownObject = null;
		mChangedPart = null;
		mPart = null;
		// Destroys either the cached body or the one found by name, so the rebuilt body does not
		// sit beside an old one.
		if (resourceBody != null)
		{
			Definitions.Destroy(resourceBody);
			resourceBody = null;
		}
		else
		{
			Transform body = transform.FindChild(Definitions.RESOURCE_BODY_NAME_PREFIX);
			if (body != null)
			{
				Definitions.Destroy(body.gameObject);
			}
		}

		mCachedHideList = null;
		mCachedShowList = null;

		if (mVoice != null)
		{
			mVoice.Stop();
		}

		RefreshAppearanceList();

		ActionObject action = GetComponent<ActionObject>();
		if (action != null)
		{
			action.InitSkillEffect();
		}
	}

	public void HideAllPool()
	{
		if (mPool != null)
		{
			// Pooled objects are only hidden here, not destroyed.
			foreach(KeyValuePair<string, SceneResources.PoolObject> p in mPool)
			{
				p.Value.obj.SetActive(false);
			}
		}
	}

	public void ApplyPrepool()
	{
		if (mCharacterResourceData.appearance == null)
		{
			return;
		}

		if (mCharacterResourceData.appearance.Count > 0)
		{
			for (int i = 0; i < mCharacterResourceData.appearance.Count; ++i)
			{
				GameDB.SAppearance appearance = mCharacterResourceData.appearance[i];
				if (appearance.shownObjects == null)
				{
					continue;
				}

				foreach(string part in appearance.shownObjects)
				{
					GameDB.SAppearancePart data;
					if (! GameDB.Instance.GetData(part, out data))
					{
						continue;
					}

					if (data.resourceList != null) // delete 될수도 있음
					{ // preload
						foreach(GameDB.SObjectShown file in data.resourceList)
						{
							if (string.IsNullOrEmpty(file.resourcePath))
							{
								continue;
							}

							string fileName;
							GameObject exist = _GetShownObject(file.resourcePath, out fileName);


							// Skips a path that is already shown (and has no BoxEffect) or already
							// pooled, so each path is instantiated at most once.
							if (exist != null || (mPool != null && mPool.ContainsKey(file.resourcePath)))
							{
								continue;
							}

							if (mPool == null)
							{
								mPool = new Dictionary<string, SceneResources.PoolObject>();
							}

							// Pooled instances are parented to this transform, not to the body.
							GameObject new_instance = Instantiate(_GetPrefab(file.resourcePath)) as GameObject;
							new_instance.transform.parent = transform;

							mPool[file.resourcePath] = new SceneResources.PoolObject(new_instance);
						}
					}
				}
			}
		

			if (mPool != null)
			{
				if (mPool.Count > 0)
				{
					// Registers with the scene resources only when at least one object is pooled.
					mSceneResources.InsertAppearanceObject(this);
				}
			}
		}
	}
	
	void _PreloadSound()
	{
		_PreloadSound(ref mCharacterResourceData, mSceneResources);
	}

	/// <summary>
	/// Static so that resources can be queued from outside an instance; the parameter reuses the
	/// field's name.
	/// </summary>
	public static void _PreloadSound(ref GameDB.SCharacterResourceData mCharacterResourceData, SceneResources resources)
	{
		if (resources == null)
		{
			return;
		}

		foreach (GameDB.SAppearance appearance in mCharacterResourceData.appearance)
		{ // preload
			if (appearance.shownObjects != null)
			{
				foreach (string part in appearance.shownObjects)
				{
					GameDB.SAppearancePart data;
					if (GameDB.Instance.GetData(part, out data))
					{
						if (data.resourceList != null) // delete 될수도 있음
						{ // preload
							foreach(GameDB.SObjectShown file in data.resourceList)
							{
								resources.InsertNewEffectForPreload(file.resourcePath);
							}
						}
					}
				}
			}

			// Each appearance's sound is queued even when it has no shown objects.
			resources.AddAudioClipToLoadList(appearance.sound);
		}

		// 죽을때 소리
		resources.AddAudioClipToLoadList(mCharacterResourceData.deathSound);
		resources.AddAudioClipToLoadList(mCharacterResourceData.deathSoundFemale);
		resources.InsertNewEffectForPreload(mCharacterResourceData.appearEffect);
	}

	public string GetRagdollPath()
	{
		return mRagdollString;
	}

	//for script
	public void SetAppearance(int inx)
	{
		// Returns early for the index already in use. An out-of-range index is not applied, yet it
		// is still stored below.
		if (mCurrentAppearanceInx == inx)
		{
			return;
		}

		if (mCharacterResourceData.appearance != null)
		{
			if (mCharacterResourceData.appearance.Count > inx && inx >= 0)
			{
				_ApplyAppearance(mCharacterResourceData.appearance[inx], 0f);
			}
		}

		mCurrentAppearanceInx = inx;
	}

	public bool RemoveChainEquipment( GameObject instance )
	{
		if (mShownObject != null)
		{
			string key = null;
			// Linear search by value; the first matching key wins.
			foreach (KeyValuePair<string, GameObject> it in mShownObject)
			{
				if (it.Value == instance)
				{
					key = it.Key;
					break;
				}
			}

			if (key != null)
			{
				bool removed = mShownObject.Remove(key);

				if (mChangedPart != null)
				{
					foreach (KeyValuePair<string, UsingPart> it in mChangedPart)
					{
						// Drops the key from every part record so that no record points at the
						// destroyed object.
						bool removeEachPart = it.Value.objectList.Remove(key);
					}
				}

				Definitions.Destroy(instance);
				return true;
			}
		}
		return false;
	}
	
	private string _GetFileName(string path)
	{
		return Path.GetFileNameWithoutExtension(path);
	}
	
	private void _ApplyEquipmentObjectProperty(GameObject instance)
	{
		if (instance == null)
		{
			return;
		}

		// While a stage object exists and has not finished, the instance is shown and moved to the
		// stage's origin. In every other case it is destroyed.
		if (MainManager.Instance.stageObject != null)
		{
			if (!MainManager.Instance.stageObject.isFinished)
			{
				instance.SetActive(true);

				instance.transform.parent = MainManager.Instance.stageObject.gameObject.transform;

				instance.transform.localPosition = Vector3.zero;
				return;
			}
		}
		Definitions.Destroy(instance);
	}
	
	public void ChangePartResource(string partName, bool refreshList = true)
	{
		// Changing the body invalidates the cached show and hide lists.
		if (partName == Definitions.PartToString(ItemPart.BODY))
		{
			mCachedShowList = null;
			mCachedHideList = null;
		}

		if (refreshList)
		{
			// Searches the current appearance for this part. If found, it reapplies the part and
			// returns without detaching the old objects.
			GameDB.SAppearance appearance = mCharacterResourceData.appearance[mCurrentAppearanceInx];
			if (appearance.shownObjects != null)
			{
				foreach(string part in appearance.shownObjects)
				{
					GameDB.SAppearancePart data;
					if (GameDB.Instance.GetData(part, out data))
					{
						if (data.partName == partName)
						{
							Logger.Instance.LOG_WARNING("Refresh : " + partName);

							_ApplyEquipObjectList(data, true);

							return;
						}
					}
				}
			}
		}

		UsingPart record;
		// Object keys missing from mShownObject are skipped. Found ones are removed and passed to
		// _ApplyEquipmentObjectProperty.
		if (mChangedPart.TryGetValue(partName, out record))
		{
			foreach (string s in record.objectList)
			{
				GameObject instance;
				if (mShownObject.TryGetValue(s, out instance))
				{
					bool remove = mShownObject.Remove(s);
					_ApplyEquipmentObjectProperty(instance);
				}
			}
		}
		

		// The part record is removed whether or not it existed.
		bool remove2 = mChangedPart.Remove(partName);
	}
	
	private GameObject _GetPrefab(string path)
	{
		// Scene resources take priority; ResourceManager is used only when none were set.
		if (mSceneResources != null)
		{
			return mSceneResources.GetResource(path);
		}
		else
		{
			return ResourceManager.Instance.Load(path, typeof(GameObject)) as GameObject;
		}
	}

	private GameObject _GetShownObject(string path, out string key)
	{
		// For example, "Parts/helmet_01.prefab" gives "helmet_01", so same-named files in
		// different folders share a key.
		key = _GetFileName(path);
		GameObject res = null;
		bool ok = mShownObject.TryGetValue(key, out res);
		if (res != null)
		{
			// Objects with a BoxEffect count as not shown, so ApplyPrepool still pools their path.
			if (res.GetComponent<BoxEffect>() != null)
			{
				res = null;
			}
		}
		return res;
	}

	private void _CopySkinnedMesh(SkinnedMeshRenderer source, GameObject parent)
	{
		// The copy takes this object's layer and tag so that it renders and collides like the
		// character.
		GameObject instance = new GameObject(source.name);
		instance.layer = gameObject.layer;
		instance.tag = gameObject.tag;
		instance.transform.parent = parent.transform;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
		instance.transform.localScale = Vector3.one;

		SkinnedMeshRenderer renderer = instance.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		// Bones are matched by name onto this character's skeleton through _FindBone. Missing
		// bones are logged and left null.
		Transform[] bones = new Transform[source.bones.Length];
		for (int i = 0; i < source.bones.Length; ++i)
		{
			bones[i] = _FindBone(source.bones[i].name);
			if (bones[i] == null)
			{
				Logger.Instance.LOG_ERROR("bone not found : " + source.name + " / " + source.bones[i].name);
			}
		}

		renderer.bones = bones;
		// The root bone is matched by name in the same way.
		renderer.rootBone = _FindBone(source.rootBone.name);
		renderer.sharedMesh = source.sharedMesh;
		renderer.materials = source.sharedMaterials;
	}
}
