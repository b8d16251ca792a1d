/// <summary>
/// The scene that runs, by the map it shows: the stage's map, or the world (MapSetting.WORLD_ID)
/// outside a stage.
/// </summary>
public static class SceneSystem
{
	public static int GetSceneID()
	{
		StageObject stage = AbstractSingleton<MainManager>.Instance.stageObject;
		return stage != null ? stage.mapID : MapSetting.WORLD_ID;
	}
}

/// <summary>
/// The map ids that are no stage: the world (no map of the maps table has id 0).
/// </summary>
public static class MapSetting
{
	public const int WORLD_ID = 0;
}
