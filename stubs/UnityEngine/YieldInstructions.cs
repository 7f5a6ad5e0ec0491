// Stand-ins for the engine's yield instructions and load handles.
namespace UnityEngine
{
    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal Coroutine() { }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation() { }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest() { }

        // No asset files are shipped here.
        public Object asset { get { return null; } }
    }

    public static class Resources
    {
        public static ResourceRequest LoadAsync(string path, System.Type type)
        {
            return new ResourceRequest();
        }
    }
}
