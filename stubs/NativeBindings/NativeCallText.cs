// Plumbing for the native-binding stand-ins: writes a call as one readable line, Method("arg", null).
using System.Text;

internal static class NativeCallText
{
    internal static string Format(string method, params string[] args)
    {
        StringBuilder text = new StringBuilder(method).Append('(');
        for (int i = 0; i < args.Length; i++)
        {
            if (i > 0)
                text.Append(", ");
            if (args[i] == null)
                text.Append("null");
            else
                text.Append('"').Append(args[i].Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n")).Append('"');
        }
        return text.Append(')').ToString();
    }
}
