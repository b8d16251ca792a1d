// Stand-in for the Unity engine: Camera. Nothing is rendered; the camera's projection is real (a perspective
// view of its field of view, over its part of the screen), so points map between world, viewport and screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float near = 0.3f;

        public float fieldOfView { get; set; } = 60f;

        /// <summary>The part of the screen the camera draws to, from (0,0) to (1,1).</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).CompareTag("MainCamera")) return (Camera)o;
                return null;
            }
        }

        float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

        float tanHalf { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad * 0.5f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad * 0.5f); } }

        /// <summary>(0,0) bottom left to (1,1) top right of the view; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = p.z * tanHalf, w = h * aspect;
            return new Vector3(0.5f + 0.5f * p.x / w, 0.5f + 0.5f * p.y / h, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = position.z * tanHalf, w = h * aspect;
            var p = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * p;
        }

        /// <summary>The ray from the near plane through a screen point (in pixels).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var viewport = new Vector3((position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, near);
            Vector3 origin = ViewportToWorldPoint(viewport);
            return new Ray(origin, origin - transform.position);
        }
    }
}
