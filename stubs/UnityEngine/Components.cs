// Stand-in for the Unity engine, which is not rebuilt: assets, renderers, physics, animation,
// audio and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            vectors = new Dictionary<string, Vector2>(source.vectors);
        }

        public void SetVector(string name, Vector2 value)
        {
            vectors[name] = value;
        }

        public Vector2 GetVector(string name)
        {
            vectors.TryGetValue(name, out Vector2 value);
            return value;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField]
        Material shared;
        bool ownCopy;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; ownCopy = false; }
        }

        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if (!ownCopy)
                {
                    shared = new Material(shared);
                    ownCopy = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField]
        Material[] slots = new Material[0];

        public Material[] materials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = value; }
        }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 force;

        // A kinematic body takes no force, as in the engine.
        public void AddForce(Vector3 added)
        {
            if (!isKinematic)
            {
                force = force + added;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            Debug.Log("Sound: " + clip.name);
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ColorUsageAttribute : PropertyAttribute
    {
        public ColorUsageAttribute(bool showAlpha, bool hdr)
        {
        }
    }
}
