// Stand-in for the Unity engine's built-in components (not Unity itself): animator, renderers,
// light, audio and materials keep what the scripts set, for a host to read; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state;

        public float speed { get; set; } = 1;
        public float playbackTime { get; set; }

        /// <summary>As in Unity, an animator on an inactive object does not play.</summary>
        public void Play(string stateName)
        {
            if (gameObject.activeInHierarchy)
                state = stateName;
        }

        /// <summary>
        /// The layer index is ignored here; Unity reads the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public int renderQueue { get; set; } = 2000;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            scales = new Dictionary<string, Vector2>(source.scales);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
        public Vector2 GetTextureScale(string propertyName) => scales.TryGetValue(propertyName, out var scale) ? scale : new Vector2(1, 1);
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var offset) ? offset : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        /// <summary>
        /// Unlike Unity, where reading material gives the renderer its own copy of its first
        /// material, this is a plain property that starts null and is not linked to sharedMaterials
        /// or materials.
        /// </summary>
        public Material material { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        public Material[] sharedMaterials
        {
            get => shared;
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>As in Unity, reading these gives this renderer its own copies, so shared materials keep their values.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                    shared = Array.ConvertAll(shared, m => new Material(m));
                instanced = true;
                return shared;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { new Vector3(0, 0, 0), new Vector3(0, 0, 1) };

        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public Gradient colorGradient { get; set; }

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
