// Stand-in for the Unity engine's built-in components the game's scripts use: camera, renderers and
// their materials and shaders, sprite masks, audio sources and 2D colliders. Nothing is drawn or heard:
// an audio source prints that it played.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera over the fixed screen; Camera.main is the scene's camera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => FindObjectOfType(typeof(Camera)) as Camera;

        /// <summary>Pixels to world units; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float height = 2f * orthographicSize;
            float width = height * Screen.width / Screen.height;
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (p.x / Screen.width - 0.5f) * width, cam.y + (p.y / Screen.height - 0.5f) * height, cam.z + p.z);
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s))
                shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader) => this.shader = shader;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        private Material own;
        public int sortingOrder;
        public int sortingLayerID;

        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material
        {
            get => own ?? (own = new Material(Shader.Find("Sprites/Default")));
            set => own = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class SpriteMask : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("sound: " + name);
    }

    public class Collider2D : Behaviour
    {
    }
}
