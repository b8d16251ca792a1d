using System.Collections;

public partial class PatchTest
{
    /// <summary>
    /// The first button's download: the localized data bundle, read from the same cache folder as
    /// the localized images.
    /// </summary>
    IEnumerator LocalizeDataAssetBundleCache()
    {
        return LocalizeImageAssetBundleCache("data.bundle");
    }
}
