// Stand-in for Unity's Java object proxy: there is no Java VM here, so every call is logged; a call
// answering a Java object gets a new stand-in named for the call, any other answer is the default
// (null for strings).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string Name { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            Name = className;
            Debug.Log("AndroidJavaObject: new " + AndroidCallText.Format(className, args));
        }

        // A proxy handed back by a call; it was not constructed on the Java side.
        internal AndroidJavaObject(string name, bool answered)
        {
            Name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject: " + AndroidCallText.Format(Name + "." + methodName, args));
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>(AndroidCallText.Format(Name + "." + methodName, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>(AndroidCallText.Format(Name + "." + methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Answer<FieldType>(Name + "." + fieldName);
        }

        public void Dispose()
        {
            Debug.Log("AndroidJavaObject: dispose " + Name);
        }

        static T Answer<T>(string call)
        {
            Debug.Log("AndroidJavaObject: " + call + " (no Java VM here)");
            if (typeof(T) == typeof(AndroidJavaClass))
                return (T)(object)new AndroidJavaClass(call, true);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(call, true);
            return default(T);
        }
    }
}
