// Stand-in for the Unity engine (GameObject), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool mActive = true;
        internal bool asset;
        internal bool keep;
        private readonly Transform mTransform;

        public GameObject(string name = "New Game Object") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            mName = name;
            mTransform = new Transform();
            mTransform.go = this;
            comps.Add(mTransform);
            if (inScene)
                Engine.roots.Add(this);
        }

        public Transform transform => mTransform;
        public int layer { get; set; }
        public bool activeSelf => mActive;
        public GameObject gameObject => this;

        public bool activeInHierarchy
        {
            get
            {
                var p = mTransform.mParent;
                return mActive && (p is null ? !asset : p.go.activeInHierarchy);
            }
        }

        // Awake, OnEnable and OnDisable run synchronously for the (de)activated hierarchy.
        public void SetActive(bool value)
        {
            if (mActive == value)
                return;
            mActive = value;
            Engine.Sync(this);
        }

        // Returns the first component that is a T, adding one when there is none.
        public T GetComponent<T>()
            where T : Component
        {
            var c = Find(typeof(T));
            if (c is null && !typeof(T).IsAbstract)
                c = Engine.Add(this, typeof(T));
            return (T)c;
        }

        // Searches this object and its descendants first, then adds one on this object.
        public T GetComponentInChildren<T>()
            where T : Component
        {
            return (T)FindInChildren(typeof(T)) ?? GetComponent<T>();
        }

        public T AddComponent<T>()
            where T : Component
        {
            return (T)Engine.Add(this, typeof(T));
        }

        internal Component Find(Type type)
        {
            foreach (var c in comps)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        internal Component FindInChildren(Type type)
        {
            var c = Find(type);
            if (c is not null)
                return c;
            foreach (var child in mTransform.children)
            {
                c = child.go.FindInChildren(type);
                if (c is not null)
                    return c;
            }
            return null;
        }

        // The T components on objects active relative to this one (this one included), depth first.
        internal void Collect<T>(List<T> list)
        {
            if (!mActive)
                return;
            foreach (var c in comps)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            foreach (var child in mTransform.children)
                child.go.Collect(list);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, 0);
        }

        // Reaches private methods of every script on the object, enabled or not.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    received |= Engine.Send(mb, methodName, value);
            if (!received && options != SendMessageOptions.DontRequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = 0)
        {
            if (!activeInHierarchy)
                return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (var child in mTransform.children.ToArray())
                child.go.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // An active object at the path; a missing one is created (active), an inactive one gives null.
        public static GameObject Find(string name)
        {
            if (!name.Contains('/'))
            {
                foreach (var root in Engine.roots.ToArray())
                {
                    var found = Engine.FindActiveByName(root, name);
                    if (found is not null)
                        return found;
                }
            }
            var go = Engine.Lookup(name, true);
            return go is not null && go.activeInHierarchy ? go : null;
        }
    }
}
