// Stands in for the Unity engine (Component, Behaviour, MonoBehaviour, coroutines): the engine
// itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal bool Running
        {
            get { return !destroyed && gameObject.activeInHierarchy && (!(this is Behaviour) || ((Behaviour)this).enabled); }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                    EngineLoop.SetEnabled(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routines.Remove(routine);
        }

        // Resumes the coroutines whose wait is over: not in the frame they yielded, and not before
        // their WaitForSeconds has passed.
        internal void RunCoroutines()
        {
            foreach (var coroutine in routines.ToArray())
                if (routines.Contains(coroutine) && EngineLoop.frame > coroutine.frame && Time.now + 1e-4 >= coroutine.resumeAt)
                    Advance(coroutine);
        }

        void Advance(Coroutine coroutine)
        {
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more)
            {
                routines.Remove(coroutine);
                return;
            }
            // Any yielded value other than WaitForSeconds, including another Coroutine or
            // IEnumerator, waits just one frame in this stub; Unity waits for a yielded coroutine
            // to finish.
            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.frame = EngineLoop.frame;
            coroutine.resumeAt = Time.now + (wait != null ? wait.seconds : 0);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
