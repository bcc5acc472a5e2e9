// Stand-in for Unity's Standard Assets hand-held camera.
using System;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class HandHeldCam : MonoBehaviour
    {
        public bool on = true;
        Transform target;
        Quaternion rotation = Quaternion.identity;

        public void SetTarget(Transform target, Quaternion rotation)
        {
            this.target = target;
            this.rotation = rotation;
        }

        // Holds the camera on the target with a slow sway of at most ~0.04 units and 0.3 degrees.
        void Update()
        {
            if (!on || !target) return;
            float t = Time.time;
            transform.position = target.position + rotation * new Vector3(MathF.Sin(t * 0.9f), MathF.Sin(t * 1.3f + 1), 0) * 0.03f;
            transform.rotation = rotation * Quaternion.Euler(MathF.Sin(t * 0.7f) * 0.3f, MathF.Sin(t * 1.1f + 2) * 0.3f, 0);
        }
    }
}
