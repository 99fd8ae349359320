// Stand-in for Unity's SpriteRenderer, Sprite (a blank 1x1-unit placeholder), Camera, AudioSource
// and the inspector attributes the scripts carry. Nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name = "blank") { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.LossyScale;
                return new Bounds(transform.position, sprite == null ? Vector3.zero : new Vector3(Math.Abs(s.x), Math.Abs(s.y)));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>No clip is modelled, so a source stays playing once played.</summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
