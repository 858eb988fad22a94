// Stand-in for Unity's Camera (the engine can't be had here): a pinhole camera on a Host.ScreenWidth x ScreenHeight screen, origin bottom-left.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Host.ScreenWidth / Host.ScreenHeight; } }

        // Camera-space point at depth z for a screen point.
        Vector3 Unproject(Vector3 p, float z)
        {
            float nx = p.x / Host.ScreenWidth * 2f - 1f;
            float ny = p.y / Host.ScreenHeight * 2f - 1f;
            return new Vector3(nx * TanHalf * Aspect * z, ny * TanHalf * z, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * Unproject(position, 1f));
        }

        // z of the result is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = c.x / (c.z * TanHalf * Aspect);
            float y = c.y / (c.z * TanHalf);
            return new Vector3((x + 1f) * 0.5f * Host.ScreenWidth, (y + 1f) * 0.5f * Host.ScreenHeight, c.z);
        }

        // position.z is the depth in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * Unproject(position, position.z);
        }
    }
}
