// Stand-in for the Unity engine (UnityEngine.Object), written from the game's callers.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal string mName = "";
        internal bool destroyed;

        public string name
        {
            get { var c = this as Component; return c is not null && c.go is not null ? c.go.mName : mName; }
            set { var c = this as Component; if (c is not null && c.go is not null) c.go.mName = value; else mName = value; }
        }

        public override string ToString() => name;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        internal static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn)
                return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool (Object exists) => !IsNull(exists);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !Engine.destroyQueue.Contains(obj))
                Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            // A Transform falls to the last branch and is only marked destroyed, unlike Unity,
            // which refuses to destroy a Transform.
            if (obj is GameObject go)
                Engine.DestroyTree(go);
            else if (obj is Component c && obj is not Transform)
                Engine.DestroyComponent(c);
            else
                obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go is null)
                return;
            while (go.transform.mParent is not null)
                go = go.transform.mParent.go;
            go.keep = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Engine.Clone(original);
            var t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t is not null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        // The first active component of the type in the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (var root in Engine.roots.ToArray())
            {
                var found = Engine.FindActive(root, type);
                if (found is not null)
                    return found;
            }
            return null;
        }
    }
}
