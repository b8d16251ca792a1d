using UnityEngine;

/// <summary>
/// Default stage answers no to every question and does nothing; scenario stages override only what
/// they need.
/// </summary>
public class ScenarioStage : AbstractGlobalInstance<ScenarioStage>
{
    /// <returns>The name of assets folder for current scene e.g. asset/store/resource/n</returns>
    public virtual string GetSceneAssetFolderName()
    {
        return null;
    }

    /// <summary>
    /// Returns false here, meaning the stage did not start.
    /// </summary>
    public virtual bool StartStage()
    {
        return false;
    }

    public virtual void StartCapturingOfJailLogics(JailLogic[] logics)
    {
        
    }

    public virtual bool IsSendingPlayerIn()
    {
        return false;
    }

    public virtual void StartGame()
    {
       
    }

    public virtual bool IsGameEnded()
    {
        return false;
    }

    public virtual bool IsGameOK()
    {
        return false;
    }

    public virtual bool IsGameWin()
    {
        return false;
    }

    public virtual bool IsGameLost()
    {
        return false;
    }

    #region MonoBehaviour
    /// <summary>
    /// Virtual so derived stages can add setup; overrides should call base if this gains work.
    /// </summary>
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
       
    }


    #endregion

    public virtual bool IsShowAchievement()
    {
        return false;
    }

    public virtual bool IsRecordHumanRescued()
    {
        return false;
    }

    public virtual bool IsRecordZombieKill()
    {
        return false;
    }

    public virtual bool IsShowMemorize()
    {
        return false;
    }

    public virtual bool IsMemorizeStampUnlocked()
    {
        return false;
    }

    public virtual bool IsRecordScore()
    {
        return false;
    }

    public virtual void RecordDeath(NUID character)
    {
        
    }

    /// <summary>
    /// Returns false whatever isRecord holds.
    /// </summary>
    public virtual bool RecordInfectedDeath(bool isRecord)
    {
        return false;
    }

    public virtual bool IsShowResult()
    {
        return false;
    }

    /// <summary>
    /// Off by default, so no menu is shown on game over unless a stage turns it on.
    /// </summary>
    public virtual bool IsShowMenuOptionOnGameOver()
    {

        return false;
    }

    /// <summary>
    /// The stage's own music; null plays none.
    /// </summary>
    public virtual string GetBGMFileName()
    {
        return null;
    }

    // What the stage init asks before it builds the carried objects, the booth, the bloom, the
    // player's entry and the mission banner.
    public virtual bool FetchSendInitialPack()
    {
        return false;
    }

    public virtual bool IsSendInitialPackForBooth()
    {
        return false;
    }

    public virtual bool IsBloomActive()
    {
        return false;
    }

    public virtual bool IsMissionBannerTypeShow()
    {
        return false;
    }

    public virtual void AfterEntityCreateComplete(JailLogic[] jailLogics)
    {
    }

    /// <summary>
    /// The stage's missions ended (win or not); the stage ends its own game.
    /// </summary>
    public virtual bool EndGame(bool win)
    {
        return false;
    }

    /// <summary>
    /// A monster that this stage spawned was destroyed.
    /// </summary>
    public virtual void NotifyDestroy(NUID networkID)
    {
    }

    // The in-stage items and skills the stage allows.
    public virtual bool useChargeBattery() { return false; }
    public virtual bool useStealth() { return false; }
    public virtual bool usePunctureTrap() { return false; }
    public virtual bool useBomb() { return false; }
    public virtual bool useSelfGuard() { return false; }
    public virtual bool useSummonCompanion() { return false; }
    public virtual bool useLetmeStun() { return false; }

    // The equipped pets of both sides of an arena stage.
    public virtual bool ChangeLeftMyEquipPet() { return false; }
    public virtual bool ChangeRightMyEquipPet() { return false; }
    public virtual bool ChangeLeftPlayerEquipPet() { return false; }
    public virtual bool ChangeRightPlayerEquipPet() { return false; }
    public virtual bool SummonMyEquipPet() { return false; }
    public virtual bool SummonPlayerEquipPet() { return false; }
    public virtual bool SkillAttackOnOff() { return false; }
}
