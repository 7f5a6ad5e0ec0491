// Stand-in for Unity's Java class proxy: a Java object proxy for a class's statics; no Java VM here.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className, true)
        {
            Debug.Log("AndroidJavaClass: " + className);
        }

        internal AndroidJavaClass(string name, bool answered)
            : base(name, answered)
        {
        }
    }
}
