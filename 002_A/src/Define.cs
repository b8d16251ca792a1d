/// <summary>
/// Shared game definitions: the main camera's zoom settings that the intro fixes.
/// </summary>
public static class Define
{
    public enum CameraZoomType
    {
        INTRO
    }
}
