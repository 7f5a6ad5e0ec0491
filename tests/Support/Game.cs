// Shared set-up: a fresh engine and data folder for each test, and booting the GameInit scene as
// the host does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests.Support
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath;

        protected GameTest()
        {
            Player.Reset();
            dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            Player.DataPath = dataPath;
        }

        protected string SavePath { get { return Path.Combine(dataPath, "cbggmft"); } }

        // Boots GameInit as the host does and runs its first frames.
        protected GameManager Boot()
        {
            Host.Program.Boot();
            Player.Run(0.5f);
            return GameManager.instance;
        }

        // Starts the game again from the same data folder.
        protected GameManager Reboot()
        {
            Player.Reset();
            Player.DataPath = dataPath;
            return Boot();
        }

        public void Dispose()
        {
            Player.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
