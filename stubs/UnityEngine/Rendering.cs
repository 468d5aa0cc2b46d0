// Stand-in for the Unity engine (UnityEngine), written for this project: renderers, particles, camera, canvas and audio. Nothing is drawn or heard; they hold their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material sharedMaterial;
        private bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        /// <summary>The renderer's own material, copied on first use as the engine does.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownsMaterial = false; }
        }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            var s = (Renderer)source;
            enabled = s.enabled;
            sortingOrder = s.sortingOrder;
            sortingLayerName = s.sortingLayerName;
            sharedMaterial = s.sharedMaterial;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>Drawn size in local units.</summary>
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// The bounds come from size and lossyScale alone and ignore the sprite and any rotation.
        /// Unity's sprite bounds follow the sprite's own size unless the draw mode is sliced or
        /// tiled.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (SpriteRenderer)source;
            sprite = (Sprite)cloner.Remap(s.sprite);
            color = s.color;
            size = s.size;
        }
    }

    public sealed class SpriteMask : Renderer
    {
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (SpriteMask)source;
            frontSortingOrder = s.frontSortingOrder;
            backSortingOrder = s.backSortingOrder;
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>Particles are drawn by the renderer, which is not there; playing and collision planes have nothing to do.</summary>
    public sealed class ParticleSystem : Component
    {
        public CollisionModule collision => new CollisionModule();

        public void Play() { }

        public struct CollisionModule
        {
            public void SetPlane(int index, Transform transform) { }
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in PlayerLoop.SceneObjects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        private float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// Every camera is treated as orthographic and unrotated, so a perspective camera gets the
        /// same mapping. Unity projects through the camera's actual view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f, (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, position.z - p.z);
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            orthographicSize = ((Camera)source).orthographicSize;
        }
    }

    public sealed class Canvas : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            sortingLayerName = ((Canvas)source).sortingLayerName;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool paused;

        public bool isPlaying { get; private set; }
        public float pitch { get; set; } = 1;

        /// <summary>
        /// isPlaying stays true until Stop or Pause, since there is no clip to finish. In Unity it
        /// turns false on its own when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            pitch = ((AudioSource)source).pitch;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is accepted and true is returned. Unity returns false for a name that is not an
        /// exposed parameter. GetFloat here only finds values set earlier.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
    }
}
