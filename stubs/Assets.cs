// Stand-in for the Unity engine (namespace UnityEngine): renderers, materials, textures and
// animation as the scripts call them. Nothing is drawn; materials keep what is set on them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A blank texture asset, known by its name.
    /// </summary>
    public class Texture : Object
    {
    }

    /// <summary>
    /// Keeps the floats, textures and colours set on it and gives them back.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetTexture(string property, Texture value) => properties[property] = value;
        public void SetColor(string property, Color value) => properties[property] = value;
        public float GetFloat(string property) => properties.TryGetValue(property, out object value) ? (float)value : 0;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object value) ? (Texture)value : null;
        public Color GetColor(string property) => properties.TryGetValue(property, out object value) ? (Color)value : default;

        internal Material Copy()
        {
            Material copy = new Material { name = name };
            foreach (KeyValuePair<string, object> property in properties)
            {
                copy.properties[property.Key] = property.Value;
            }
            return copy;
        }
    }

    /// <summary>
    /// Holds an object's materials; each copy of the object gets its own.
    /// </summary>
    public class Renderer : Component
    {
        public Material[] materials = { new Material() };

        public Material material => materials[0];

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.materials = materials.Select(m => m.Copy()).ToArray();
            return copy;
        }
    }

    /// <summary>
    /// Renderer of a plain mesh.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Renderer of a mesh bent by bones.
    /// </summary>
    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>
    /// An animation asset with a name and a length in seconds.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Where a clip stands in its playing and how fast it goes.
    /// </summary>
    public class AnimationState
    {
        public float time;
        public float speed = 1;
    }

    /// <summary>
    /// Plays its clip; once playing, the clip's time advances by deltaTime times speed each frame.
    /// </summary>
    public class Animation : Component
    {
        public AnimationClip clip;
        private AnimationState state = new AnimationState();
        private bool playing;

        public AnimationState this[string clipName] => clip != null && clip.name == clipName ? state : null;

        public void Play()
        {
            playing = true;
        }

        internal void Advance(float deltaTime)
        {
            if (playing)
            {
                state.time += deltaTime * state.speed;
            }
        }

        internal override Component Copy()
        {
            Animation copy = (Animation)base.Copy();
            copy.state = new AnimationState { time = state.time, speed = state.speed };
            return copy;
        }
    }

    /// <summary>
    /// One point of a curve.
    /// </summary>
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// A curve through its keys, straight between them and flat beyond the ends.
    /// </summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
