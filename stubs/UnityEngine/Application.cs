// Stand-in for UnityEngine.Application: the loaded scene, the data folder, asynchronous loads, quit.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static string persistentDataPath { get; internal set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
        public static bool quitRequested { get; private set; }

        // The scene is built at the end of the frame, as an asynchronous load finishes later.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Player.RequestScene(levelName);
            return new AsyncOperation();
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        internal static void Reset()
        {
            loadedLevelName = string.Empty;
            quitRequested = false;
        }
    }
}
