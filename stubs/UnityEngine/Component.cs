// Stand-in for the Unity engine (Component, Behaviour, Transform and the built-in components), written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public Transform transform => go?.transform;
        public GameObject gameObject => go;

        public T GetComponent<T>()
            where T : Component => go.GetComponent<T>();

        public T GetComponentInChildren<T>()
            where T : Component => go.GetComponentInChildren<T>();

        // Only what exists, on active objects.
        public T[] GetComponentsInChildren<T>()
            where T : Component
        {
            var list = new List<T>();
            go.Collect(list);
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            go.SendMessage(methodName, null, 0);
        }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                if (go is not null && this is MonoBehaviour mb)
                    Engine.SyncBehaviour(mb);
            }
        }
    }

    // Positions ignore rotation: the world position is the parent's plus the scaled local position.
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// localEulerAngles and rotation are stored separately here, so setting one leaves the
        /// other unchanged, unlike Unity, where each is derived from the same rotation.
        /// </summary>
        public Vector3 localEulerAngles { get; set; }
        public Quaternion rotation { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        internal Vector3 lossyScale => mParent is null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

        public Vector3 position
        {
            get { return mParent is null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set { localPosition = mParent is null ? value : Vector3.Unscale(Vector3.Sub(value, mParent.position), mParent.lossyScale); }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (ReferenceEquals(value, mParent))
                    return;
                var world = position;
                if (mParent is not null)
                    mParent.children.Remove(this);
                else
                    Engine.roots.Remove(go);
                mParent = value;
                if (value is not null)
                    value.children.Add(this);
                else
                    Engine.roots.Add(go);
                position = world;
                Engine.Sync(go);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // The object at the slash path below this one, creating what is missing (active).
        public Transform Find(string name) => Engine.Path(this, name, true);

        /// <summary>
        /// Like Find, this creates each missing object along the path, whereas Unity returns null
        /// when no child matches.
        /// </summary>
        public Transform FindChild(string name) => Engine.Path(this, name, true);

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    // NGUI's camera: orthographic, size 1, at the origin (the screen is two world units high).
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            return new Vector3((position.x - Screen.width / 2f) / half, (position.y - half) / half, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            return new Vector3(position.x * half + Screen.width / 2f, position.y * half + half, position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        /// <summary>
        /// Play and Stop only print a line, and no sound is played, unlike Unity's AudioSource,
        /// which plays or stops the clip.
        /// </summary>
        public void Play()
        {
            Engine.Print("audio play " + (clip is null ? "" : clip.name));
        }

        public void Stop()
        {
            Engine.Print("audio stop");
        }
    }
}
