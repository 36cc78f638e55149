// Plain stand-in for Unity's Camera (engine not present): draws nothing; real perspective or orthographic projection between world,
// screen (pixels, origin bottom-left, z = distance along the view direction) and rays, over the whole screen or target texture.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        internal Camera()
        {
            all.Add(this);
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get { return Enabled().Find(c => c.gameObject.tag == "MainCamera"); }
        }

        // The enabled cameras on active scene objects, oldest first.
        internal static List<Camera> Enabled()
        {
            all.RemoveAll(c => c.destroyed);
            return all.FindAll(c => c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy);
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.w : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.h : Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic)
                {
                    return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                }
                float h = orthographicSize, w = h * aspect;
                return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
            }
        }

        // Unity's view space looks down -z, so the camera's frame is mirrored in z.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1f, 1f, -1f)).inverse; }
        }

        // Half width and half height of the view at distance z.
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = Half(v.z);
            return new Vector3((v.x / half.x + 1f) * 0.5f * pixelWidth, (v.y / half.y + 1f) * 0.5f * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = Half(position.z);
            Vector3 v = new Vector3((position.x / pixelWidth * 2f - 1f) * half.x, (position.y / pixelHeight * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.rotation * Vector3.forward : (o - transform.position).normalized);
        }
    }
}
