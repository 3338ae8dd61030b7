// Stand-in for the Unity engine, not Unity: the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject) that the game's scripts call. Engine runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);

        /// <summary>
        /// The rotation argument is ignored and the clone is made without a parent before its world
        /// position is set, unlike Unity, which also applies the given rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original, null);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Only a GameObject reaches Engine.Destroy; a Component or ScriptableObject is cast to
        /// null here, unlike Unity, where Destroy removes that component or asset itself.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.owner = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.ActiveChanged(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
    }
}
