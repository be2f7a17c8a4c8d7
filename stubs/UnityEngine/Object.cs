// Stand-in for the Unity engine: objects, components and behaviours. Written for this project from
// how src/ uses them; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string ownName;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj) { Engine.Root(obj).kept = true; }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject item in Engine.objects)
            {
                if (!item.activeInHierarchy) continue;
                foreach (Component component in item.components)
                {
                    if (type.IsInstanceOfType(component)) return component;
                }
            }
            return null;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return id; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                Engine.behaviours.Add(behaviour);
                Engine.Refresh(behaviour);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                T found = component as T;
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }

        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(item => item.activeInHierarchy && item.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null) Engine.Refresh(behaviour);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine that can be yielded or passed
        /// to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName, null, false)); }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Engine.Call(this, methodName, value, true));
        }

        public void StopAllCoroutines() { Engine.StopRoutines(this); }

        /// <summary>
        /// The call rides on a coroutine, so StopAllCoroutines or disabling the behaviour cancels
        /// it, unlike Unity, where Invoke is cancelled with CancelInvoke and outlives
        /// StopAllCoroutines.
        /// </summary>
        public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null, false);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
