/*
 * Keeps the prefabs, effect instances, shaders and effect pools that one scene uses. Prefabs
 * listed in the resources array are reached by the Prefab enum, and other prefabs are loaded by
 * path on first request and cached. The calls must come in order: Preload turns on the recording
 * flag and collects effect paths and sound names, LoadModelDone loads them, places one instance of
 * each in front of the camera, builds pools in dungeons and warms shaders, and RemoveAll turns the
 * flag off and hides what was made. Pooled copies are handed out in a fixed rotation by file name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public partial class SceneResources : AbstractGlobalInstance<SceneResources>
{
    /// <summary>
    /// Each value except LAST is an index into resources, so the order of the array's entries must
    /// match this order. Inserting a value shifts the index of every later one.
    /// </summary>
    public enum Prefab
    {
        PLAYER_HP_BAR,
        MONSTER_HP_BAR,
        SELECTION,
        CLICK,
        MONSTER_DAMAGE,
        MONSTER_SKILL_DAMAGE,
        PLAYER_DAMAGE,
        EFFECT_LIGHT,
        CRITICAL_PC,
        CRITICAL_MOB,
        DAMAGE_NUMBER,
        BATTLE_IN,
        ATTACK_IN,
        ARMOR_BROKEN,
        DEATH,
        ATTACK_MISS_PC,
        TRANSFORM,
        PEB_NUMBER,
        STUN,
        DEFENCE_UP,
        DAMAGE_LOOP,
        HEAL,
        ATTACK_UP,
        DEFENCE_DOWN,
        SLOW,
        BARRIER,
        MONSTER_THUNDER_DAMAGE,
        JAIL_HP_BAR,
        END_CALL_CAM,
        END_CLEANER,
        END_CLEANER_CAM,
        GET_ITEM,
        ATTACK_MISS_MOB,
        BLOCK_PC,
        BLOCK_MOB,
        LACK_AIR,
        CAN_NOT_UNLOCK,
        POISON,
        DIRECTION,
        SPEECH,
        JAIL_GOOD,
        JAIL_BAD,
        TAMING,
        TARGET_SELECTION,
        DETECT_GOOD,
        DETECT_BAD,
        BLOODSUCKING,
        REFLECT,
        IGNORE_RANGED_ATTACK,
        AGGRO,
        FEAR,
        FREEZE,
        IGNORE_RANGED_ATTACK_BIG,
        MONSTER_POISON_DAMAGE,
        MONSTER_ICE_DAMAGE,
        MONSTER_FIRE_DAMAGE,
        MONSTER_DARK_DAMAGE,
        ELECT_STORM,
        ATTACK_SPEED_BUFF,
        // the selection markers of the stage
        targetRingGreenEffect,
        targetRingRedEffect,
        targeted_green_low,
        targeted_gold_low,
        targeted_pink_low,
        targeted_purpule_low,
        targeted_yellow_low,
        targetArrowEffect,
        effect_FX_Selection,
        // the status marks over a character
        UI_STATUS_ATTACK_UP,
        UI_STATUS_ATTACK_DOWN,
        UI_STATUS_DEFENSE_UP,
        UI_STATUS_DEFENSE_DOWN,
        UI_STATUS_POISONED,
        UI_STATUS_HEAVY_ATTACK,
        UI_STATUS_GAUGE_STATUS,
        UI_STATUS_GAIN_ENERGY,
        UI_STATUS_TAUNT,
        UI_STATUS_ASTRAFER,
        UI_STATUS_BEASTKING,
        UI_STATUS_SKELETON_HEADLESS,
        UI_STATUS_RED_DRAGON,
        UI_STATUS_ASSASSIN_SHADOW,
        UI_STATUS_ALEXIA_COUNTERATTACK,
        UI_STATUS_ALEXIA_DEFENSE_POTION,
        UI_STATUS_SNOW_WHITE,
        UI_COMMON_SHIELD,
        // hit and skill effects
        EFC_MISS,
        EFC_BLOCKED,
        EF_COM_FX_POISON,
        EF_BOSS_DEVIL_REVIVAL,
        EF_SKILL_LIFE_STEALING_NOADDRESS,
        // end flag, add before this
        LAST
    }
    /// <summary>
    /// An entry may be left null; Preload skips null entries, but CreateResourcePool and
    /// GetPoolObject read the entry's name and need it to be set.
    /// </summary>
    public GameObject[] resources = new GameObject[(int)Prefab.LAST];

    /// <summary>
    /// Cache from path to prefab. A failed load is stored as null, so later GetResource calls
    /// return null without trying the load again.
    /// </summary>
    private Dictionary<string, GameObject> dicGameObjectResources = new Dictionary<string, GameObject>();
    /// <summary>
    /// Filled by AddShader, keyed by the name passed in; only shaders that Shader.Find locates are
    /// stored.
    /// </summary>
    private Dictionary<string, Shader> dicShaderResources = new Dictionary<string, Shader>();
    
    /// <summary>
    /// Every instance made by the GameObject overload of InsertNewEffectForPreload, kept so
    /// RemoveAll can deactivate them.
    /// </summary>
    private List<GameObject> listNewInsertedObjects = new List<GameObject>();
    /// <summary>
    /// Used as a set of effect paths: the value is always true, and a path registered twice is
    /// loaded once.
    /// </summary>
    private Dictionary<string, bool> dicPreloadEffects = new Dictionary<string, bool>();
    /// <summary>
    /// Path to owner to requested copy count. The same owner registering again replaces its count
    /// instead of adding to it.
    /// </summary>
    private Dictionary<string, Dictionary<UnityEngine.Object, int>> dicOwnerPreloadEffects = new Dictionary<string, Dictionary<UnityEngine.Object, int>>();
    private Dictionary<string, bool> dicPreloadSounds = new Dictionary<string, bool>();
    /// <summary>
    /// Pools keyed by a prefab's name or by the file-name part of a path, which is the same key
    /// that GetObjectFromPool builds.
    /// </summary>
    private Dictionary<string, DataPool> dicByPoolEffect = new Dictionary<string, DataPool>();

    /// <summary>
    /// Set to null by RemoveAll.
    /// </summary>
    private List<AppearanceObject> listAppearanceObjects = new List<AppearanceObject>();

    /// <summary>
    /// Every InsertNewEffectForPreload and AddAudioClipToLoadList call does nothing while this is
    /// false. Preload sets it, and RemoveAll clears it.
    /// </summary>
    private bool bPreloadEnabled;

    /// <summary>
    /// These four accessors return null when the matching resources slot was left empty.
    /// </summary>
    public GameObject playerHPBar
    {
        get { return resources[(int)Prefab.PLAYER_HP_BAR]; }
    }

    public GameObject monsterHPBar
    {
        get { return resources[(int)Prefab.MONSTER_HP_BAR]; }
    }

    public GameObject effectSelect
    {
        get { return resources[(int)Prefab.SELECTION]; }
    }

    public GameObject effectClick
    {
        get { return resources[(int)Prefab.CLICK]; }
    }

    private void Awake()
    {
        this.gameObject.name = "SceneResources";
        // The UIPanel added here is the one that RemoveAll destroys.
        UIPanel basePanel = this.gameObject.AddComponent<UIPanel>();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Loads a prefab on the first request and serves it from the cache after that. For example,
    /// the first call for a path logs and loads it, and a second call for the same path returns the
    /// stored object, even if that object is null.
    /// </summary>
    public GameObject GetResource(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        GameObject ret = null;
        if (dicGameObjectResources.TryGetValue(path, out ret) == false)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("---- lazyLoading : " + path);
            ret = AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(GameObject)) as GameObject;
            dicGameObjectResources[path] = ret;
        }
        return ret;
    }


    public void Preload()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("---- SceneDependantResources Load Start");
        // The flag must be set before the calls below, because every registration method returns
        // without effect while it is false.
        bPreloadEnabled = true;
        // Unlike the string registrations, which are only recorded here, each non-null prefab in
        // the array is instantiated at once.
        foreach (GameObject resource in resources)
            InsertNewEffectForPreload(resource);

        // The stage object must already exist; IsDungeon and GetCoinEffectPath are called on it
        // without a null check.
        StageObject stageObject = AbstractSingleton<MainManager>.Instance.stageObject;
        if (stageObject.IsDungeon())
        {
            //DB skill
            GameDB.SCharacterResourceData dropData;
            // The skill resources of this entry are passed one by one, together with this
            // instance, to ActionObject.InsertNewEffectForPreload.
            if (AbstractSingleton<GameDB>.Instance.GetData(CONSTANTS.KEY_DUMMY_PROP, out dropData))
            {
                if (null != dropData.skills)
                {
                    foreach (var item in dropData.skills)
                    {
                        GameDB.SAttackResource sAtkRes = item.Value;
                        ActionObject.InsertNewEffectForPreload(this, ref sAtkRes);
                    }
                }
            }

            GameDB.SCharacterResourceData charResData;
            if (AbstractSingleton<GameDB>.Instance.GetData(CONSTANTS.KEY_DUMMY_PROP2, out charResData))
            {
                if (null != charResData.skills)
                {
                    foreach (var item in charResData.skills)
                    {
                        GameDB.SAttackResource sAtkRes = item.Value;
                        ActionObject.InsertNewEffectForPreload(this, ref sAtkRes);
                    }
                }
            }

            InsertNewEffectForPreload(CONSTANTS.PREFAB_COIN_GUI);
            InsertNewEffectForPreload(CONSTANTS.PREFAB_PEB_GUI);
            InsertNewEffectForPreload(CONSTANTS.PREFAB_PROP_ICON);
            InsertNewEffectForPreload(CONSTANTS.PREFAB_BOSS_APPEAR_EFFECT);

            //--Sound preload
            AddAudioClipToLoadList(CONSTANTS.SOUND_GOLD);
            AddAudioClipToLoadList(CONSTANTS.SOUND_PEB);
            AddAudioClipToLoadList(CONSTANTS.SOUND_POP);
            AddAudioClipToLoadList(CONSTANTS.SOUND_USE_HEAL);
            AddAudioClipToLoadList(CONSTANTS.SOUND_EXPLOSION);
            AddAudioClipToLoadList(CONSTANTS.SOUND_PC_FEMALE_HIT3);
            AddAudioClipToLoadList(CONSTANTS.SOUND_PC_FEMALE_HIT4);
            AddAudioClipToLoadList(CONSTANTS.SOUND_VICE_BOSS_APPEARED);
            AddAudioClipToLoadList(CONSTANTS.SOUND_WALK1);
            AddAudioClipToLoadList(CONSTANTS.SOUND_WALK2);

            // Each item id is looked up as a prop, and its Resource is looked up as character
            // resource data. An id that is missing from either lookup is skipped without a
            // message.
            int[] itemArray = new int[] { 
                GlobalDefine.ITEM_ID_PET_FOOD_FRIENDLY ,
                GlobalDefine.ITEM_ID_PET_FOOD_AGGRESSIVE,
                GlobalDefine.ITEM_ID_PET_FOOD_NEUTRAL,
                GlobalDefine.ITEM_ID_PET_FOOD_FEARENESS,
                GlobalDefine.ITEM_ID_PET_FOOD_RAZA,
                GlobalDefine.ITEM_ID_PET_FOOD_FOUL,
                GlobalDefine.ITEM_ID_PET_FOOD_UNDEAD,
                GlobalDefine.ITEM_ID_PET_FOOD_MAGIC,
            };

            foreach (int id in itemArray)
            {
                GameDB.Props property;
                if (AbstractSingleton<GameDB>.Instance.GetData(id, out property))
                {
                    GameDB.SCharacterResourceData dropItem;
                    if (AbstractSingleton<GameDB>.Instance.GetData(property.Resource, out dropItem))
                    {
                        AppearanceObject.InsertNewEffectForPreload(ref dropItem, this);
                    }
                }
            }

            UnityEngine.Object transparentTexture = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_WARNING_ATLAS, typeof(Texture));
        }

        // From here on, registration happens for every stage, whether or not it is a dungeon.
        AddAudioClipToLoadList(CONSTANTS.SOUND_PC_HIT1);
        AddAudioClipToLoadList(CONSTANTS.SOUND_PC_HIT2);
        AddAudioClipToLoadList(CONSTANTS.SOUND_PC_HIT3);
        AddAudioClipToLoadList(CONSTANTS.SOUND_PC_HIT4);

        // A null or empty coin effect path is ignored by the string overload.
        InsertNewEffectForPreload(stageObject.GetCoinEffectPath());

        InsertNewEffectForPreload(CONSTANTS.PREFAB_FOR_SHADER);
        AddShader(CONSTANTS.SIMPLE_TOON_ADD_SHADER);
        AddShader(CONSTANTS.SIMPLE_TOON_TRANSPARENT_ADD_SHADER);
        AddShader(CONSTANTS.TRANSPARENT_DIFFUSE_SHADER);
        AddShader(CONSTANTS.SIMPLE_TOON_OVERLAP_SHADER);
    }

    public void AddShader(string path)
    {
        // A name that Shader.Find cannot locate is dropped without a log.
        Shader shader = Shader.Find(path);
        if (shader != null)
            dicShaderResources[path] = shader;
    }

    /// <summary>
    /// Records an effect path to be loaded later by LoadModelDone. In the editor, or while the flag
    /// is off, nothing is recorded. For example, if owner A registers a path with count 3, owner B
    /// registers it with 5, and A registers again with 2, the stored counts are A 2 and B 5. That
    /// gives a pool of 7 copies.
    /// </summary>
    public void InsertNewEffectForPreload(string name, UnityEngine.Object ownerForPool = null, int count = 1)
    {
        if (bPreloadEnabled)
        {
            if (AbstractSingleton<MainManager>.Instance.editor == false)
            {
                if (string.IsNullOrEmpty(name) == false)
                {
                    dicPreloadEffects[name] = true;

                    //-- owner pool
                    if (ownerForPool != null)
                    {
                        Dictionary<UnityEngine.Object, int> poolList = null;
                        if(dicOwnerPreloadEffects.TryGetValue(name, out poolList) == false)
                        {
                            poolList = new Dictionary<UnityEngine.Object, int>();
                            dicOwnerPreloadEffects[name] = poolList;
                        }

                        poolList[ownerForPool] = count;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records a sound name under the same conditions as effect paths; duplicates collapse into one
    /// entry.
    /// </summary>
    public void AddAudioClipToLoadList(string name)
    {
        if (bPreloadEnabled)
        {
            if (AbstractSingleton<MainManager>.Instance.editor == false)
            {
                if (string.IsNullOrEmpty(name) == false)
                {
                    dicPreloadSounds[name] = true;
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the prefab at once, 5 units along the camera's forward direction, and parents
    /// it to the camera so it moves with the view. It returns null when the flag is off, in the
    /// editor, or for a null prefab. Either the stage's game camera or Camera.main must exist.
    /// </summary>
    public GameObject InsertNewEffectForPreload(GameObject resource)
    {
        if (bPreloadEnabled)
        {
            if (AbstractSingleton<MainManager>.Instance.editor == false)
            {
                if (resource != null)
                {
                    Camera cam = AbstractSingleton<MainManager>.Instance.stageObject.GetGameCamera();
                    if (cam == null)
                        cam = Camera.main;
                    Transform camTransform = cam.transform;
                    Vector3 pos = camTransform.position + camTransform.forward * 5f;

                    GameObject pObject = UnityEngine.Object.Instantiate(resource) as GameObject;
                    // The copy is forced active even if the prefab was saved inactive.
                    if (pObject.activeSelf == false)
                        pObject.SetActive(true);
                    pObject.transform.parent = camTransform;
                    pObject.transform.position = pos;

                    if (pObject.audio != null)
                        pObject.audio.Stop();

                    listNewInsertedObjects.Add(pObject);
                    return pObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Must run after Preload and before RemoveAll. It places instances through the GameObject
    /// overload, which returns null once the flag is off, and the shader step below would then be
    /// skipped. Each recorded path is loaded and cached in the same dictionary GetResource reads,
    /// so later requests hit the cache. Failed loads are logged and not cached.
    /// </summary>
    public void LoadModelDone()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("---- SceneDependantResources dicPreloadEffects.Count : " + dicPreloadEffects.Count);
        foreach (KeyValuePair<string, bool> kv in dicPreloadEffects)
        {
            GameObject resource = AbstractSingleton<ResourceManager>.Instance.Load(kv.Key, typeof(GameObject)) as GameObject;
            if (resource != null)
            {
                dicGameObjectResources[kv.Key] = resource;
                GameObject tmpGameObject = InsertNewEffectForPreload(resource);

                if (tmpGameObject != null)
                {
                    // Gives each skinned renderer's materials one of three shaders in turn by
                    // renderer index. With five renderers, they get shaders 0, 1, 2, 0 and 1.
                    if (kv.Key == CONSTANTS.PREFAB_FOR_SHADER)
                    {
                        SkinnedMeshRenderer[] renderers = tmpGameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                        Shader[] shaderList = new Shader[3];

                        shaderList[0] = Shader.Find(CONSTANTS.SIMPLE_TOON_ADD_SHADER);
                        shaderList[1] = Shader.Find(CONSTANTS.SIMPLE_TOON_TRANSPARENT_ADD_SHADER);
                        shaderList[2] = Shader.Find(CONSTANTS.SIMPLE_TOON_TRANSPARENT_SHADER);

                        for (int i = 0; i < renderers.Length; ++i)
                        {
                            SkinnedMeshRenderer renderer = renderers[i];
                            if (renderer != null)
                            {
                                foreach (Material mat in renderer.materials)
                                {
                                    mat.shader = shaderList[i % 3];
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("---- SceneDependantResources load failed : " + kv.Key);
            }
        }

        foreach (KeyValuePair<string, bool> kv in dicPreloadSounds)
        {
            // Each recorded sound name is requested once from the Sound singleton.
            AudioClip resource = AbstractSingleton<Sound>.Instance.GetEffectSoundClip(kv.Key);
        }
        StageObject stageObject = AbstractSingleton<MainManager>.Instance.stageObject;
        // Outside a dungeon this method builds no pools, so GetObjectFromPool returns null for the
        // keys created below.
        if (stageObject.IsDungeon())
        {
            CreateResourcePool(Prefab.DAMAGE_NUMBER, CONSTANTS.PREFAB_DAMAGE_NUMBER_COUNT);
            CreateResourcePool(Prefab.MONSTER_DAMAGE, CONSTANTS.PREFAB_MONSTER_DAMAGE_COUNT);
            CreateResourcePool(Prefab.MONSTER_SKILL_DAMAGE, CONSTANTS.PREFAB_MONSTER_SKILL_DAMAGE_COUNT);
            CreateResourcePool(Prefab.PLAYER_DAMAGE, CONSTANTS.PREFAB_PLAYER_DAMAGE_COUNT);
            CreateResourcePool(Prefab.CRITICAL_PC, CONSTANTS.PREFAB_CRITICAL_PC_COUNT);
            CreateResourcePool(Prefab.CRITICAL_MOB, CONSTANTS.PREFAB_CRITICAL_MOB_COUNT);

            CreateResourcePoolFromResources(CONSTANTS.PREFAB_WARNING_EFFECT_BIG, CONSTANTS.PREFAB_WARNING_EFFECT_COUNT);
            CreateResourcePoolFromResources(CONSTANTS.PREFAB_BLAST_EFFECT_BIG, CONSTANTS.PREFAB_BLAST_EFFECT_COUNT);
            // Copy counts from all owners of a path are summed and capped at 30. For example,
            // owners asking for 20 and 15 give 35, and the pool gets 30 copies.
            foreach (KeyValuePair<string, Dictionary<UnityEngine.Object, int>> poolNameList in dicOwnerPreloadEffects)
            {
                int total = 0;
                foreach (KeyValuePair<UnityEngine.Object, int> poolCount in poolNameList.Value)
                    total += poolCount.Value;

                CreateResourcePoolFromResources(poolNameList.Key, Mathf.Min(30, total));
            }
        }

        Shader.WarmupAllShaders();
    }

    private void CreateResourcePool(Prefab prefab, int total)
    {
        // The prefab's own name becomes the pool key, which GetPoolObject uses to find it again.
        CreateResourcePoolBody(resources[(int)prefab], resources[(int)prefab].name, total);
    }

    public PoolObject GetPoolObject(Prefab prefab, bool bObjActive = true)
    {
        return GetObjectFromPool(resources[(int)prefab].name, bObjActive);
    }

    /// <summary>
    /// The key is only the file-name part of the path, so "fx/big/warning" is stored under
    /// "warning". Two paths with the same file name share one key: the first builds the pool, and
    /// the second only logs.
    /// </summary>
    private void CreateResourcePoolFromResources(string resourceName, int total)
    {
        if (string.IsNullOrEmpty(resourceName))
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING("Try Create Pool But Name is Empty");
            return;
        }
        GameObject resource = GetResource(resourceName);
        if (resource == null)
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING("Try Create Pool But Resource is Null : " + resourceName);
            return;
        }
        CreateResourcePoolBody(resource, Path.GetFileName(resourceName), total);
    }

    /// <summary>
    /// A key that already has a pool is left as it is. Each copy gets a BoxEffect with destroyable
    /// and fadeOut off, and its legacy ParticleAnimators stop auto-destructing, so copies stay
    /// alive across reuse. For a total of 0 or less, no pool is stored; this keeps every stored
    /// pool non-empty, which DataPool.GetObject relies on.
    /// </summary>
    private void CreateResourcePoolBody(GameObject resource, string name, int total)
    {
        if (dicByPoolEffect.ContainsKey(name))
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Already Has Pool : " + name);
            return;
        }

        DataPool newPool = new DataPool();
        for (int i = 0; i < total; ++i)
        {
            GameObject obj = UnityEngine.Object.Instantiate(resource) as GameObject;

            BoxEffect boxEffect = obj.GetComponent<BoxEffect>();
            if (boxEffect == null)
                boxEffect = obj.AddComponent<BoxEffect>();
            boxEffect.destroyable = false;
            boxEffect.fadeOut = false;

            ParticleAnimator[] psAnims = obj.GetComponentsInChildren<ParticleAnimator>();
            if (psAnims != null)
            {
                foreach (ParticleAnimator psAnim in psAnims)
                {
                    psAnim.autodestruct = false;
                }
            }

            newPool.objList.Add(new PoolObject(obj));
        }

        if (total > 0)
            dicByPoolEffect[name] = newPool;
        else
            AbstractSingleton<Logger>.Instance.LOG_WARNING("not editor pool properly " + name);
    }

    /// <summary>
    /// Accepts a full path or a bare name and reduces it to the file-name part for the lookup. It
    /// returns null for an empty name, a missing pool, or a slot whose object was destroyed.
    /// isClaimed is set here but not checked, so once the rotation comes back around, an object
    /// still in use is handed out again.
    /// </summary>
    public PoolObject GetObjectFromPool(string name, bool bObjActive = true)
    {
        if (string.IsNullOrEmpty(name))
            return null;

        string fileName = Path.GetFileName(name);
        DataPool pool;
        if (dicByPoolEffect.TryGetValue(fileName, out pool))
        {
            PoolObject poolObject = pool.GetObject();
            if (poolObject == null || poolObject.obj == null)
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Pool Null or obj null : " + fileName);
                return null;
            }
            // The object is activated or deactivated according to bObjActive before it is
            // returned, whatever state it was left in.
            poolObject.obj.SetActive(bObjActive);
            poolObject.isClaimed = true;
            return poolObject;
        }
        return null;
    }

    /// <summary>
    /// Sets the parent of every pooled object to null, which puts it at the scene root; the pools
    /// themselves stay intact.
    /// </summary>
    public void ReleasePools()
    {
        foreach (KeyValuePair<string, DataPool> kv in dicByPoolEffect)
            kv.Value.ReleasePools();
    }

    public void InsertAppearanceObject(AppearanceObject obj)
    {
        listAppearanceObjects.Add(obj);
    }

    public void RemoveAll()
    {
        // Cleared first, so that any registration after this point does nothing.
        bPreloadEnabled = false;
        // Instances and pools are only deactivated, not destroyed.
        foreach (GameObject resource in listNewInsertedObjects)
        {
            if (resource != null)
            {
                resource.SetActive(false);
            }
        }

        foreach (KeyValuePair<string, DataPool> kv in dicByPoolEffect)
            kv.Value.HideAll();

        foreach (AppearanceObject each in listAppearanceObjects)
            if (each != null)
                each.HideAllPool();
        // After this, InsertAppearanceObject has no list to add to; CleanUpPrevStage checks for
        // this null.
        listAppearanceObjects = null;

        UIPanel basePanel = this.GetComponent<UIPanel>();
        if (basePanel != null)
        {
            GameObject.Destroy(basePanel);
        }
    }

    public partial class PoolObject
    {
        public GameObject obj;
        public List<ParticleSystem> particleSystems;
        public List<ParticleEmitter> particleEmitters;
        public Animation anim;
        public Transform transform;
        public BoxEffect boxEffect;

        /// <summary>
        /// Leaves every field null; RunSystemParticle checks each one, so an object built this way
        /// restarts nothing.
        /// </summary>
        public PoolObject()
        {
            obj = null;
            particleSystems = null;
            particleEmitters = null;
            anim = null;
            transform = null;
            boxEffect = null;
        }

        /// <summary>
        /// Restarts a reused copy: particle systems, including their children, are cleared and
        /// played, legacy emitters are cleared and emit once, and the default animation clip is
        /// rewound to 0 and played.
        /// </summary>
        public void RunSystemParticle()
        {
            if (particleSystems != null)
            {
                for (int i = 0; i < particleSystems.Count; ++i)
                {
                    ParticleSystem ps = particleSystems[i];
                    if (ps != null)
                    {
                        ps.Clear(true);
                        ps.Play(true);
                    }
                }
            }

            if (particleEmitters != null)
            {
                for (int i = 0; i < particleEmitters.Count; ++i)
                {
                    ParticleEmitter pe = particleEmitters[i];
                    if (pe != null)
                    {
                        pe.ClearParticles();
                        pe.Emit();
                    }
                }
            }

            if (anim != null)
            {
                if (anim.clip != null)
                {
                    AnimationState ani = anim[anim.clip.name];
                    if (ani != null)
                    {
                        ani.time = 0.0F;
                        bool rett = anim.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fixed-size rotation of copies. With 3 objects, currentIndex goes 0, 1, 2, 0, no matter
    /// whether a copy is still claimed.
    /// </summary>
    private sealed class DataPool
    {
        public List<PoolObject> objList;
        public int currentIndex;

        public DataPool()
        {
            objList = new List<PoolObject>();
            currentIndex = 0;
        }

        /// <summary>
        /// The list must not be empty, or the modulo divides by zero. A destroyed entry is still
        /// returned, and the caller checks for it.
        /// </summary>
        public PoolObject GetObject()
        {
            PoolObject po = objList[currentIndex];
            currentIndex = (currentIndex + 1) % objList.Count;
            return po;
        }

        public void ReleasePools()
        {
            for (int i = 0; i < objList.Count; ++i)
            {
                PoolObject pool_object = objList[i];
                if (pool_object.obj != null)
                    pool_object.obj.transform.parent = null;
            }
        }

        /// <summary>
        /// Deactivates the copies but keeps them and the rotation position, so the next GetObject
        /// continues where the rotation stopped.
        /// </summary>
        public void HideAll()
        {
            for (int i = 0; i < objList.Count; ++i)
            {
                PoolObject pool_object = objList[i];
                if (pool_object.obj != null)
                    pool_object.obj.SetActive(false);
            }
        }
    }

    // The jail's detect sounds (resources indices): with friends it is the good detection.
    public const int JAIL_DETECT = (int)Prefab.DETECT_BAD;
    /// <summary>
    /// Both are plain int indices into resources, not Prefab values.
    /// </summary>
    public const int INDEX_JAIL_DETECT_WITH_FRIENDS = (int)Prefab.DETECT_GOOD;

    /// <summary>
    /// The stage restarts in the same level (the unlimited dungeon's next wave): what the last
    /// wave showed is hidden again, the loaded resources and pools stay for the next.
    /// </summary>
    public void CleanUpPrevStage()
    {
        // Unlike RemoveAll, this leaves the recording flag, the camera-parented instances and the
        // UIPanel untouched.
        foreach (KeyValuePair<string, DataPool> kv in dicByPoolEffect)
            kv.Value.HideAll();

        if (listAppearanceObjects != null)
        {
            foreach (AppearanceObject each in listAppearanceObjects)
                if (each != null)
                    each.HideAllPool();
        }
    }

    public partial class PoolObject
    {
        // Handed out by the pool and not yet given back.
        public bool isClaimed;

        /// <summary>
        /// A pooled copy with the particle systems, emitters and animation that RunSystemParticle restarts.
        /// </summary>
        public PoolObject(GameObject instance)
        {
            // Components are collected once, here. Children that are inactive at this moment are
            // not included, because GetComponentsInChildren is called without includeInactive.
            obj = instance;
            transform = instance.transform;
            particleSystems = new List<ParticleSystem>(instance.GetComponentsInChildren<ParticleSystem>());
            particleEmitters = new List<ParticleEmitter>(instance.GetComponentsInChildren<ParticleEmitter>());
            anim = instance.GetComponent<Animation>();
            // This runs after CreateResourcePoolBody adds a BoxEffect, so pooled copies built
            // there always have one here.
            boxEffect = instance.GetComponent<BoxEffect>();
        }

        /// <summary>
        /// The user is done with the object: the pool may hand it out again.
        /// </summary>
        public void Unclaim()
        {
            // Only clears the flag. The object is not hidden or reparented, and GetObjectFromPool
            // does not read this flag.
            isClaimed = false;
        }
    }
}
