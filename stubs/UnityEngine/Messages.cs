// Part of the engine stand-in: finds and calls script methods by name, as the engine's messages do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name, most-derived class first.
        private static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                        list.Add(m);
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour target, string name)
        {
            foreach (MethodInfo m in Find(target.GetType(), name))
                if (m.GetParameters().Length == 0)
                    return true;
            return false;
        }

        // Calls the engine message (no arguments) if the script has one.
        internal static void Send(MonoBehaviour target, string name)
        {
            foreach (MethodInfo m in Find(target.GetType(), name))
            {
                if (m.GetParameters().Length == 0)
                {
                    Run(target, m, null);
                    return;
                }
            }
        }

        // Calls a method by name, passing the value when the method takes one argument.
        internal static object Call(MonoBehaviour target, string name, object value, out bool found)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    found = true;
                    return Run(target, m, new[] { value });
                }
            }
            foreach (MethodInfo m in methods)
            {
                if (m.GetParameters().Length == 0)
                {
                    found = true;
                    return Run(target, m, null);
                }
            }
            found = false;
            return null;
        }

        /// <summary>
        /// Unlike Unity's SendMessage, which logs an error when no script has the method unless
        /// DontRequireReceiver is given, this only returns whether any script received it and
        /// leaves reporting to the caller.
        /// </summary>
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Call(mb, name, value, out bool found);
                    received |= found;
                }
            }
            return received;
        }

        private static object Run(MonoBehaviour target, MethodInfo m, object[] args)
        {
            // As in the engine, an exception in a script is logged and the caller goes on.
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Player.Fail(e.InnerException, target.GetType().Name + "." + m.Name);
                return null;
            }
        }
    }
}
