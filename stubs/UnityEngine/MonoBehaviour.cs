// Stand-in for the Unity engine (MonoBehaviour, coroutines, Invoke), written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledState, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { mb = this, name = methodName, next = Time.now + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { mb = this, name = methodName, next = Time.now + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            foreach (var i in Engine.invokes)
                if (i.mb == this && i.name == methodName)
                    i.cancelled = true;
        }

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.mb == this && i.name == methodName && !i.cancelled);

        // Runs to the first yield at once; refused on an inactive object, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var e = Engine.CallFor(this, methodName) as IEnumerator;
            return e is null ? null : Engine.StartRoutine(this, e, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in routines)
                if (co.name == methodName)
                    co.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in routines)
                if (co.e == routine)
                    co.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine is not null && routine.owner == this)
                routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in routines)
                co.done = true;
            routines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal string name;
        internal bool done, endOfFrame;
        internal object wait;
        internal int frame, tick;
        internal double until;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool isDone;

        /// <summary>
        /// Only 0 or 1, unlike Unity, which reports partial progress while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }
}
