/*
 * Runs a barricade whose HP, from 0 to 3, decides whether it blocks navigation and whether the
 * objects it hides are shown. SetHP is the central path: it applies the value, refreshes the
 * appearance, toggles the NavMeshObstacles, reveals objects at 3 or kills at 0, and on the host
 * broadcasts real changes. Values from the network arrive through SetNetworkState with sharing
 * off, or through ChangeNetworkState and ReceiveDamage with sharing on. Any attack that
 * CanBeAttacked accepts sets HP straight to DESTROYED rather than subtracting damage.
 * OnResourceReady loads the model and links two path-find nodes across the barricade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barricade : AbstractLogic {
    /// <summary>
    /// MAX_DAMAGE and MAX_HP share the value 3, and SetHP treats 3 as the value that reveals
    /// showObjectAfterCompletion.
    /// </summary>
    protected const int MAX_DAMAGE = 3;
    protected const int DAMAGE_2 = 2;
    protected const int DAMAGE_1 = 1;
    public const int DESTROYED = 0;
    protected const int MAX_HP = 3;

	public bool autoDestroyAfterCompletion = false;
	public GameObject[] showObjectAfterCompletion;
    public GameObject pathFindNode1 = null;
    public GameObject pathFindNode2 = null;
	public AudioClip completedBGM;
	public string resourceName = string.Empty;
    public CompleteType completeType = CompleteType.REACH_AREA_CONDITION;

	protected override void Awake()
	{
	    // for prevent missing of CompleteType in inspector.
        if ( completeType == CompleteType.NONE ) completeType = CompleteType.REACH_AREA_CONDITION;

		base.Awake();

		// AppearanceObject is used without a null check, so it must be present whenever
		// resourceName is set.
		AppearanceObject appearance = GetComponent< AppearanceObject >();
		if ( string.IsNullOrEmpty( resourceName ) == false )
            appearance.LoadModel( resourceName , true );

		Parameter param = GetComponent< Parameter >();

		// HP is reset to the Parameter's own MAX_HP field, not to this class's constant.
		param.RedefineHP( param.MAX_HP );
	}
		
	/// <summary>
	/// Loads the model again, as Awake did, and then builds the path-find link; CreatePathFindNodes
	/// does nothing once both nodes exist, so repeat calls add no second link.
	/// </summary>
	public override void OnResourceReady()
	{
		AppearanceObject appearance = GetComponent< AppearanceObject >();
		if ( string.IsNullOrEmpty( resourceName ) == false )
        {
            appearance.LoadModel( resourceName , true );
        }
        CreatePathFindNodes();
	}
    
    /// <summary>
    /// Null entries are skipped; every call in this class passes true.
    /// </summary>
    void OpenNextObject( bool open )
    {
        if (showObjectAfterCompletion != null)
        {
            foreach (var item in showObjectAfterCompletion)
            {
                if (item)
                {
                    item.SetActive(open);
                }
            }
        }
    }
    
    /// <summary>
    /// Reveals the hidden objects whenever the condition changes while zoneID is 1 or more; zone 0
    /// leaves them as they are.
    /// </summary>
    public override void OnConditionChanged()
    {
        base.OnConditionChanged();

        if ( networkObject.zoneID >= 1 )
        {
            OpenNextObject( true );
        }
    }

    /// <summary>
    /// Waits a quarter second after death, then plays completedBGM if one is assigned; with none
    /// the coroutine just ends.
    /// </summary>
    protected override IEnumerator AfterDeath()
    {
        yield return new WaitForSeconds( 0.25f );
        if ( completedBGM )
        {
            AbstractSingleton< Sound >.Instance.PlayBGM( completedBGM , 0f , true );
        }
    }

    /// <summary>
    /// Writes enabled only where it differs, so obstacles already in the requested state are not
    /// touched.
    /// </summary>
    protected void SetEnabledForAllNavMeshObstacle( bool enabled )
    {
        NavMeshObstacle[] obstacles = GetComponentsInChildren< NavMeshObstacle >();
        if (obstacles != null)
        {
            foreach (var obstacle in obstacles)
            {
                if (obstacle.enabled != enabled)
                {
                    obstacle.enabled = enabled;
                }
            }
        }
    }

    public override void SetHP(int hp, bool share = true)
    {
        // preHP is read before base.SetHP so isHPChanged can tell a real change from a repeated
        // value; only real changes are broadcast.
        int preHP = parameter.GetHP();
        base.SetHP(hp, share);

        bool isHPChanged = (parameter.GetHP() != preHP);
        if (Logger.ENABLE_LOG)
        {
            Logger.Instance.DE_LOG("[Barricade][Support OE HP] " + this.name + ", " + preHP + ", HP:" + hp);
        }
        if (appearanceObject)
        {
            appearanceObject.UpdateHPAppearance();
        }

        // 改變占路型
        SetEnabledForAllNavMeshObstacle( hp > 0 );

        // These branches test the requested hp, not the stored one: 3 reveals hidden objects, 0
        // calls BeDead, and 1 or 2 on an object IsDead reports dead sets state back to ATTACKED,
        // with obstacles re-enabled since hp > 0.
        if (hp == MAX_DAMAGE)
        {
            OpenNextObject( true );
        }
        else if ( hp == 0 )
        {
            BeDead();
        }
        else{
            if (IsDead())
            {
                state = LogicState.ATTACKED;
            }
        }

        // Only the host sends, and only when share is true and the stored HP actually moved; the
        // new hp goes out with the current state as an int.
        if (isHPChanged && share)
        {
            if (Network.Instance.isHost)
            {
                Network.Instance.SendComponentDamage(networkObject.classType, NUID.GetNetID(networkObject.networkID), this.transform.position, 0, 0, 0, 0, hp, (int)state);
            }
        }
    }
    
    /// <summary>
    /// The state argument is only logged; share is false so the received HP is not sent back out.
    /// </summary>
    public override void SetNetworkState(int state, int hp)
    {
        Logger.Instance.DE_LOG("[Barricade][SetNetworkState] " + this.name + ", " + hp + ", " + state);
        SetHP(hp, false);
    }

    /// <summary>
    /// Ignored once dead or when hp is negative; otherwise the received hp becomes the HP through
    /// ReceiveDamage, which shares it.
    /// </summary>
    public override void ChangeNetworkState(int state, int hp, int damage)
    {
        if (IsDead() == false)
        {
            if (hp >= 0)
            {
                ReceiveDamage(hp, damage);
            }
        }
    }

    /// <summary>
    /// Damage, frames and element arguments are unused: resultHP becomes the HP outright.
    /// </summary>
    protected override void ReceiveDamage(int resultHP, int damage, List<float> displayFrames = null, int element = 0, float elementResistance = 0)
    {
        SetHP(resultHP, true);
    }

    /// <summary>
    /// Acts only for a REACH_AREA_CONDITION barricade already at HP 0 when the stage reports no
    /// next zone (nextZoneID 0). It then sets DESTROYED if autoDestroyAfterCompletion, else
    /// MAX_DAMAGE, which re-enables the obstacles and reveals the hidden objects.
    /// </summary>
    public override void OnCompleted()
	{
        if (completeType == CompleteType.REACH_AREA_CONDITION)
        {
            if (parameter.GetHP() == 0)
            {
                var nextZoneID = stageObject.GetNextZoneID(networkObject.zoneID);
                if (Logger.ENABLE_LOG)
                {
                    Logger.Instance.DE_LOG("[Barricade][OnCompleted] nextZoneID = " + nextZoneID);
                }
                if (nextZoneID == 0 )
                {
                    SetHP( autoDestroyAfterCompletion ? DESTROYED : MAX_DAMAGE , true );
                }
            }
        }
    }

    /// <summary>
    /// The attack details are ignored; a single accepted hit destroys the barricade.
    /// </summary>
    public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction , ref SFullSkillData fullSkillData
                                    , HitType hit)
    {
        if (CanBeAttacked())
        {
            SetHP(DESTROYED, true);
        }
    }

    /// <summary>
    /// Reports DISABLED for every target.
    /// </summary>
    public override int CanGiveTargetEffect(NetworkObject target , int targetEffect)
    {
        return CONSTANTS.DISABLED;
    }

    /// <summary>
    /// A non-empty showObjectAfterCompletion makes it attackable at any HP; otherwise only a
    /// REACH_AREA_CONDITION barricade at full HP 3 can be hit, so a damaged or destroyed one
    /// cannot.
    /// </summary>
    public override bool CanBeAttacked()
    {
        if (showObjectAfterCompletion != null)
        {
            if (showObjectAfterCompletion.Length > 0)
            {
                return true;
            }
        }
        if (completeType == CompleteType.REACH_AREA_CONDITION)
        {
            return parameter != null && parameter.GetHP() == MAX_HP;
        }
        return false;
    }
    
    /// <summary>
    /// Refuses when HP is already 0. Otherwise it disables the collider and switches to
    /// TARGET_OBJECT_ON_ATTACK, so OnCompleted no longer acts on it. It then sets DESTROYED, which
    /// calls BeDead and may broadcast, and after that overrides state with DAMAGED.
    /// </summary>
    public void ChangeToDestroyMobs()
    {
        if (parameter.GetHP() == 0)
        {
            Logger.Instance.DE_LOG("[Barricade] Change To Destroy Mobs Failed, mobs had already been destroyed: " + name);
            return;
        }
        if (this.collider)
        {
            this.collider.enabled = false;
        }
        completeType = CompleteType.TARGET_OBJECT_ON_ATTACK;
        SetHP(DESTROYED, true);
        this.state = LogicState.DAMAGED;
        Logger.Instance.DE_LOG("[Barricade] Change To Destroy Mobs Success: " + name);
    }

    /// <summary>
    /// Builds two empty child nodes half a unit beyond the obstacle radius in front of and behind
    /// the barricade, lifted 0.1 above the ground where a ground height is found, and joins them
    /// with a two-way OffMeshLink on layer 0. Example: radius 1 puts the nodes 1.5 units forward
    /// and back. Without a NavMeshObstacle on this object nothing is created.
    /// </summary>
    public void CreatePathFindNodes()
    {
        if (pathFindNode1 == null)
        {
            if (pathFindNode2 == null)
            {
                NavMeshObstacle obstacle = GetComponent< NavMeshObstacle >();
                if (obstacle != null)
                {
                    float radius = obstacle.radius;

                    pathFindNode1 = new GameObject("pathFindNode1");
                    pathFindNode1.transform.parent = this.transform;
                    Vector3 frontPosition = this.transform.position + this.transform.forward * (radius + 0.5f);
                    float frontHeight = 0f;
                    if (MovableObject.GetGroundHeight(frontPosition, out frontHeight, true))
                    {
                        frontPosition.y = frontHeight + 0.1f;
                    }
                    pathFindNode1.transform.position = frontPosition;

                    pathFindNode2 = new GameObject("pathFindNode2");
                    pathFindNode2.transform.parent = this.transform;
                    Vector3 backPosition = this.transform.position - this.transform.forward * (radius + 0.5f);
                    float backHeight = 0f;
                    if (MovableObject.GetGroundHeight(backPosition, out backHeight, true))
                    {
                        backPosition.y = backHeight + 0.1f;
                    }
                    pathFindNode2.transform.position = backPosition;

                    OffMeshLink link = gameObject.AddComponent< OffMeshLink >();
                    link.startTransform = pathFindNode1.transform;
                    link.endTransform = pathFindNode2.transform;
                    link.biDirectional = true;
                    link.activated = true;
                    // The link endpoints follow the node transforms if they move.
                    link.autoUpdatePositions = true;
                    link.navMeshLayer = 0;
                }
            }
        }
    }

    // Whether the stage this barricade stands in is still played or already completed.
    public enum STAGE_STATE
    {
        STAGE_PLAYING,
        STAGE_COMPLETE,
    }

    /// <summary>
    /// Counts as complete only when stageObject exists and is both finished and cleared; a missing
    /// stage counts as still playing.
    /// </summary>
    protected STAGE_STATE GetStageState()
    {
        if (stageObject != null && stageObject.isFinished && stageObject.isCleared)
        {
            return STAGE_STATE.STAGE_COMPLETE;
        }
        return STAGE_STATE.STAGE_PLAYING;
    }

    /// <summary>
    /// Builds the barricade's model (and its path nodes) for the range preview of an ability.
    /// </summary>
    public virtual void InitializeRangeShowProp()
    {
        OnResourceReady();
    }

    /// <summary>
    /// The barricade opens: it blocks the way no more and what it hid shows.
    /// </summary>
    public virtual void OpenBarricade()
    {
        SetEnabledForAllNavMeshObstacle( false );
        OpenNextObject( true );
    }

    /// <summary>
    /// After Awake the barricade catches up with its state: one already destroyed opens.
    /// </summary>
    public virtual void AfterAwakeSynchronizeCheck()
    {
        // A null Parameter skips the check, leaving the barricade closed.
        if (GetParameter() != null && GetParameter().GetHP() == DESTROYED)
        {
            OpenBarricade();
        }
    }
}
