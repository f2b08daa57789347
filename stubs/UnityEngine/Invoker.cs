// Stands in for Unity's MonoBehaviour.Invoke / InvokeRepeating scheduler (engine stand-in; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Invoker
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float time, repeat;
            public bool cancelled;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        internal static void Clear() { entries.Clear(); }

        /// <summary>
        /// Any repeat value is accepted, and zero or less means a single call; Unity's
        /// InvokeRepeating throws when the rate is not above zero.
        /// </summary>
        internal static void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            if (Messages.Find(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            entries.Add(new Entry { owner = owner, method = method, time = Time.time + Math.Max(0f, delay), repeat = repeat });
        }

        internal static void AddAction(float time, Action action) { entries.Add(new Entry { action = action, time = time, repeat = -1f }); }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in entries.ToArray())
                if (e.owner == (object)owner && (method == null || e.method == method)) { e.cancelled = true; entries.Remove(e); }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return entries.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        /// <summary>Fires every entry whose time has come (at most once a frame each).</summary>
        internal static void Tick()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled || Time.time < e.time) continue;
                if ((object)e.owner != null && e.owner.destroyed) { entries.Remove(e); continue; }
                if (e.repeat > 0f) e.time += e.repeat;
                else entries.Remove(e);
                if (e.action != null) Engine.Guard(e.action);
                else Messages.Call(e.owner, e.method);
            }
        }
    }
}
