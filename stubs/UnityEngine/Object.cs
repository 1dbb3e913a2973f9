// Stand-in for the Unity engine's object model (not Unity itself): objects, components, transforms
// and scripts, with the lifecycle that EngineLoop runs. Only what the app's scripts call, and what a
// host needs to build a scene and read it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, an object that was destroyed (here: cleared with its scene) compares equal to null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().Name})";

        public static T FindObjectOfType<T>() where T : Object =>
            EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type) =>
            EngineLoop.objects.SelectMany(o => o.components.Prepend<Object>(o)).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, a name containing '/' is not read as a path; only an exact name match on
        /// an active object is found.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            EngineLoop.Refresh(this);
        }

        /// <summary>A script wakes at once on an active object; adding a RectTransform replaces the Transform.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            // Here any Transform type, plain Transform included, replaces the current one, whereas
            // Unity refuses to add a second Transform and gives null.
            if (component is Transform replacement)
            {
                Transform old = transform, parent = old.parent;
                replacement.position = old.position;
                replacement.children.AddRange(old.children);
                replacement.children.ForEach(child => child.parentTransform = replacement);
                components[0] = replacement;
                old.SetParent(null, true);
                replacement.SetParent(parent, true);
            }
            else
            {
                components.Add(component);
            }
            EngineLoop.Refresh(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<GameObject> Subtree(bool includeInactive) =>
            includeInactive || activeInHierarchy
                ? transform.children.SelectMany(child => child.gameObject.Subtree(includeInactive)).Prepend(this)
                : Enumerable.Empty<GameObject>();

        /// <summary>
        /// Unity sends no message to an inactive object; this stub calls the scripts whatever the
        /// object's state.
        /// </summary>
        public void SendMessage(string methodName) => Send(methodName, new object[0]);

        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = EngineLoop.FindMethod(script.GetType(), methodName, args);
                if (method != null)
                {
                    received = true;
                    EngineLoop.Invoke(script, method, args);
                }
            }
            if (!received)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            gameObject.Subtree(includeInactive).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        /// <summary>Positions are kept in world space, so they stay where they were.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            EngineLoop.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledInScene, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)EngineLoop.FindMethod(GetType(), methodName, new object[0]).Invoke(this, null));

        public void StopAllCoroutines() => EngineLoop.StopAllCoroutines(this);
    }
}
