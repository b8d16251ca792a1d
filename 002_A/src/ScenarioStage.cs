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
}
