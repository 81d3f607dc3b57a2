// A plain stand-in for the Unity engine's assets and components: no rendering, sound or physics
// beyond the overlap of boxes. Each keeps what it was given, so that the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeights[layerIndex] = weight;
        }
    }

    public class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale;
    }

    /// <summary>
    /// A box of the given size around its transform's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 p = gameObject.transform.position;
            Vector3 q = other.gameObject.transform.position;
            return Math.Abs(p.x - q.x) * 2 < size.x + other.size.x && Math.Abs(p.y - q.y) * 2 < size.y + other.size.y;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
