// Stand-in for the Unity engine: sprites, renderers, camera, colliders, physics queries and UI text. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1.2f;
        public static Camera main
        {
            get { return GameObject.FindActive(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null)?.GetComponent<Camera>(); }
        }
        // The screen is 400x240 pixels; the orthographic view is 2*size high.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }
    }

    public static class Screen
    {
        public static int width { get { return 400; } }
        public static int height { get { return 240; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual bool Bounds(out Vector2 min, out Vector2 max) { min = max = Vector2.zero; return false; }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isPrefab; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal override bool Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            float hw = System.Math.Abs(size.x * s.x) / 2, hh = System.Math.Abs(size.y * s.y) / 2;
            min = new Vector2(cx - hw, cy - hh);
            max = new Vector2(cx + hw, cy + hh);
            return true;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Physics2D
    {
        // Layer 2 (Ignore Raycast) is left out of the default mask, as in the engine.
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~(1 << 2)); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out Vector2 min, out Vector2 max)) continue;
                if (point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y) return c;
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
