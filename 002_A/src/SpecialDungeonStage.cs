/// <summary>
/// Answers stage queries for special dungeons from shared state rather than holding logic of its
/// own. Five checks each compare GameStatus.currentMapId with one special dungeon map constant, and
/// the rest report fade, skip, dialog and coroutine state. StartStage gates on entry and dialog
/// state.
/// </summary>
public class SpecialDungeonStage : ScenarioStage
{
	public override string c987e048ac317538f026ba88cb5c12dd5() {
        return null;
    }

    public override bool c28b8a0fad899aded380f30d2f072ca85() {
        return GameStatus.currentMapId == MapConstants.SPECIAL_DUNGEON_DAKKON;
    }

    public override bool c09d934972dd70af1aa92852b7a437d80() {
        return GameStatus.currentMapId == MapConstants.SPECIAL_DUNGEON_BLACK_BAZARR;
    }

    public override bool c441b455ace3840078f12de95fd4d1e08() {
        return GameStatus.currentMapId == MapConstants.SPECIAL_DUNGEON_GOBLIN;
    }

    public override bool c96ac4458331c9d1a559afd062acab3ba() {
        return GameStatus.currentMapId == MapConstants.SPECIAL_DUNGEON_MYSTERY;
    }

    public override bool c80221e62be9401f4b960c831a3179300() {
        return GameStatus.currentMapId == MapConstants.SPECIAL_DUNGEON_TOBYAH;
    }

    /// <summary>
    /// Reads dialog.ClusterType directly, so it expects dialog to be set.
    /// </summary>
    public virtual bool IsSendingPlayerIn() {
        return dialog.ClusterType == DialogTableConstants.FORCE_IN_CLUSTER_TYPE;
	}

	public override bool c5e7014b2f5688525afdd8a88cf0a50ca()
    {
        return isFade;
    }

    public override bool c94e70818301604dc80da12e629bf5767() {
        // True once no coroutine updater is held.
        return coroutineUpdater == null;
    }

    /// <summary>
    /// The dialog null check comes before IsSendingPlayerIn, so that call only runs with a dialog.
    /// </summary>
    public override bool StartStage()
    {
        return isEntryClear && dialog != null && !IsSendingPlayerIn();
    }
    
    /// <summary>
    /// Empty, so starting the game does nothing for this stage.
    /// </summary>
    public override void StartGame()
    {
    }

    /// <summary>
    /// Needs all three: no ignore request for the current scenario, the scenario not skipped, and
    /// its isEsUsed flag set.
    /// </summary>
    public override bool c641a3f4b77a56ee1825344a70a090285() {
        return !CoroutineSequenceManager.Instance.IsIgnoreRequested(currentScenario) &&
               !currentScenario.isSkipped && currentScenario.isEsUsed;
    }
    
    public override bool c83fb942402529b729d11051ae346cb5e()
    {
        return isSkipped;
    }
}
