// Stand-in for the Unity engine: drawing data only (materials, renderers, sprites, text meshes and a
// perspective camera); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[1];

        public Material material
        {
            get { return m_Materials[0]; }
            set { m_Materials[0] = value; }
        }

        public Material[] materials
        {
            get { return m_Materials; }
            set { m_Materials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60f;

        /// <summary>
        /// The first camera on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                List<Camera> cams = EngineLoop.Active<Camera>();
                return cams.Count > 0 ? cams[0] : null;
            }
        }

        float Focal
        {
            get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
        }

        /// <summary>
        /// Pixels from the bottom left, and the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + p.x * Focal / p.z, Screen.height / 2f + p.y * Focal / p.z, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x - Screen.width / 2f) * position.z / Focal, (position.y - Screen.height / 2f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * p;
        }
    }
}
