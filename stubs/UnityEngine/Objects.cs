// A stand-in for the Unity engine: game objects, their components and transforms, and the named
// placeholders that stand for art and sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        // Host: a new object joins the running scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // Host.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        /// <summary>
        /// A name set on a component is stored where this getter never looks; in Unity it renames
        /// the game object.
        /// </summary>
        public override string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        // Host: a child moves and turns with its parent.
        public Transform parent;

        public Vector3 position
        {
            // Only the parent's own angles turn the offset, not those of objects above it; Unity
            // turns a child by every ancestor's rotation.
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.localEulerAngles, 1);
            set => localPosition = parent == null ? value : Turn(value - parent.position, parent.localEulerAngles, -1);
        }

        public void Translate(float x, float y, float z) =>
            position += Turn(new Vector3(x, y, z), localEulerAngles, 1);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            localEulerAngles = new Vector3(Degrees(-Math.Atan2(d.y, flat)), Degrees(Math.Atan2(d.x, d.z)), 0);
        }

        static float Degrees(double radians) => (float)(radians * 180 / Math.PI);

        // Turns v by the angles e, Z first, then X, then Y; a sign of -1 turns it back.
        static Vector3 Turn(Vector3 v, Vector3 e, int sign)
        {
            if (sign > 0)
            {
                Spin(ref v.x, ref v.y, e.z);
                Spin(ref v.y, ref v.z, e.x);
                Spin(ref v.z, ref v.x, e.y);
            }
            else
            {
                Spin(ref v.z, ref v.x, -e.y);
                Spin(ref v.y, ref v.z, -e.x);
                Spin(ref v.x, ref v.y, -e.z);
            }
            return v;
        }

        static void Spin(ref float a, ref float b, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            (a, b) = (a * cos - b * sin, a * sin + b * cos);
        }
    }

    public class Light : Behaviour { }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying then stays true, unlike Unity, where it turns false when a clip that does not
        /// loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host: the index of the scene last loaded, null while none was.
        public static int? loadedScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            // The scene empties at once; in Unity a LoadScene call completes only in the next
            // frame.
            Engine.Unload();
            loadedScene = sceneBuildIndex;
        }
    }
}
