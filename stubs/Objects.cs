// Stand-in for the game engine, not the engine: objects, components and transforms, enough for
// the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// True for any non-null reference, whereas Unity also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, and no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(o => o.activeInHierarchy && o.tag == tag);

        public void SendMessage(string method)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                received |= Host.Call(script, method);
            if (!received)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Host.StopCoroutines(this);

        public void Invoke(string method, float time) => Host.Invoke(this, method, time);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Children follow the parent: turned by its angle about y (180° mirrors x), angles added.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The setter keeps localPosition and localEulerAngles, so the world position jumps
                // to follow the new parent, whereas Unity's parent setter keeps the world
                // position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // The parent's localScale is not applied here, unlike Unity.
            get => parent == null ? localPosition : parent.position + parent.Turn(localPosition, 1);
            set => localPosition = parent == null ? value : parent.Turn(value - parent.position, -1);
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(float x, float y, float z)
        {
            Vector3 a = localEulerAngles + new Vector3(x, y, z);
            // Euler angles are added per axis here, whereas Unity composes the turn as a
            // quaternion, which gives other angles once more than one axis turns.
            localEulerAngles = new Vector3((a.x + 360) % 360, (a.y + 360) % 360, (a.z + 360) % 360);
        }

        internal Vector3 Turn(Vector3 v, int sign)
        {
            double a = sign * eulerAngles.y * Math.PI / 180;
            float cos = (float)Math.Round(Math.Cos(a), 6), sin = (float)Math.Round(Math.Sin(a), 6);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
