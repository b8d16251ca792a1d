/// <summary>
/// Shared game definitions: the main camera's zoom settings that the intro fixes.
/// </summary>
public static class Define
{
    public enum CameraZoomType
    {
        INTRO
    }

    /// <summary>The separator between the fields of a lobby message.</summary>
    public enum ProtocolToken
    {
        SPLIT_TOKEN = ','
    }

    /// <summary>The fields of a lobby message about one inventory slot, in their order.</summary>
    public enum LobbyParsingData
    {
        USER_NO,
        SLOT_INDEX,
        COUNT,
        ITEM_ID
    }

    /// <summary>The margin under which the AI treats a float as zero.</summary>
    public const float F_FLOAT_COMPARE = 0.0001f;
}
