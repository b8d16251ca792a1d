// Stand-in for the Unity engine: the device's camera and Unity 4's network view. The device has no camera, and
// the player is in no networked session.
namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName) { }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }
    }
}
