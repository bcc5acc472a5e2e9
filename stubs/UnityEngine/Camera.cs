// Stand-in for the Unity engine: cameras and their pinhole projection.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public Rect rect = new Rect(0, 0, 1, 1);
        public DepthTextureMode depthTextureMode;

        // The first enabled camera on an active object tagged MainCamera, in creation order.
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
        float Tan => MathF.Tan(fieldOfView * MathF.PI / 360);

        // Viewport: x, y in 0..1 across the camera's rect, z = depth along its forward in world units.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = transform.InverseTransformDirection(position - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z, t = Tan;
            return new Vector3(0.5f + l.x / (2 * z * t * aspect), 0.5f + l.y / (2 * z * t), l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float t = Tan;
            return transform.position + transform.TransformDirection(new Vector3((p.x - 0.5f) * 2 * t * aspect * p.z, (p.y - 0.5f) * 2 * t * p.z, p.z));
        }

        // Screen: pixels from the bottom-left of the screen.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(Screen.width * (rect.x + v.x * rect.width), Screen.height * (rect.y + v.y * rect.height), v.z);
        }

        // From the near plane, through the pixel.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(((float)position.x / Screen.width - rect.x) / rect.width,
                ((float)position.y / Screen.height - rect.y) / rect.height, nearClipPlane));
            return new Ray(o, (o - transform.position).normalized);
        }
    }
}
