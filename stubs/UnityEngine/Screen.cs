// Stand-in for the Unity engine: the screen and the device. There is no display: the screen is a landscape
// phone's, keeping the resolution and settings the code sets; the device has one fixed identifier.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get { return width >= height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        static string id;

        /// <summary>The same for every run on this machine, as a device's identifier is.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                    using (SHA1 sha = SHA1.Create())
                        id = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
                return id;
            }
        }
    }
}
