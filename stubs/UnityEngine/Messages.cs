// Stands in for Unity's message dispatch: calls MonoBehaviour messages (Awake, Start, Update, ...) by name (engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The instance method of that name with 0 or 1 parameters, whatever its access, searched up the class chain.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                        if (found == null || m.GetParameters().Length == 0) found = m;
                    }
                }
                cache[(type, name)] = found;
                return found;
            }
        }

        /// <summary>Calls the message if the component has it; an exception is logged and swallowed, as Unity does.</summary>
        internal static object Call(Component target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                return m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Call(c, name, arg);
        }
    }
}
