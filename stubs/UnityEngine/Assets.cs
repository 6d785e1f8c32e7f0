// Stand-in for the Unity engine (not Unity's code): animators, renderers, materials, sounds, cameras,
// meshes and the other assets that the game touches. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One state of a controller: entered while all its bool parameters hold.</summary>
    public class AnimatorState
    {
        public string name;
        public string[] conditions = new string[0];
        public float length = 1f;
    }

    /// <summary>An ordered list of states; the first whose conditions hold is current, else "idle".</summary>
    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorState> states = new List<AnimatorState>();
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] AnimatorStateInfo current = new AnimatorStateInfo { state = "idle" };

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) { }  // no float drives a state here
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;

        internal void Tick()
        {
            var s = runtimeAnimatorController?.states.FirstOrDefault(st => st.conditions.All(c => bools.TryGetValue(c, out var v) && v));
            var name = s?.name ?? "idle";
            if (name != current.state) current = new AnimatorStateInfo { state = name };
            else current.normalizedTime += Time.deltaTime / (s?.length ?? 1f);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] Material[] instances;

        /// <summary>This renderer's own copies of its materials, made on the first call.</summary>
        public Material[] materials => instances ??= sharedMaterials
            .Select(m => new Material { name = m.name + " (Instance)", color = m.color }).ToArray();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }
    public class TextAsset : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindObjects<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    /// <summary>Its arrays are handed out and taken in as copies, as in Unity.</summary>
    public class Mesh : Object
    {
        Vector3[] v = new Vector3[0], n = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])v.Clone(); set => v = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])n.Clone(); set => n = (Vector3[])value.Clone(); }
    }
}
