// Stand-in for the Unity engine: namespaces of Unity's own modules that the code names in using lines but takes
// nothing from (UnityEngine.UI, UnityEngine.SocialPlatforms); each holds one empty internal marker.
namespace UnityEngine.UI
{
    static class Module { }
}

namespace UnityEngine.SocialPlatforms
{
    static class Module { }
}
