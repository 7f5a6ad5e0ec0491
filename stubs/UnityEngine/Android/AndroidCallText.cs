// Plumbing for the Java proxy stand-ins: writes a call as one readable line, name(arg, arg).
using System.Linq;

namespace UnityEngine
{
    internal static class AndroidCallText
    {
        internal static string Format(string name, object[] args)
        {
            if (args == null)
                return name + "(null)";
            return name + "(" + string.Join(", ", args.Select(Describe)) + ")";
        }

        static string Describe(object arg)
        {
            AndroidJavaObject proxy = arg as AndroidJavaObject;
            if (proxy != null)
                return proxy.Name;
            if (arg is string)
                return "\"" + arg + "\"";
            return arg == null ? "null" : arg.ToString();
        }
    }
}
