// The start: boots the GameInit scene, runs the frame loop for the given seconds of game time (or
// until the game quits), then quits the way the engine does, which saves the game.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
            Boot();
            for (float t = 0f; t < seconds && !Application.quitRequested; t += 1f / 60f)
                Player.Frame();
            Player.Quit();
            GameManager game = GameManager.instance;
            Console.WriteLine("Ran " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s in scene " + Application.loadedLevelName
                + " on menu " + game.navCtlr.GetCurrentMenu().name + ": " + game.ChickenTokens + " chickens, " + game.CompletedPuzzlesTotal + " puzzles completed, "
                + game.levelData.Length + " levels; saved to " + Path.Combine(Application.persistentDataPath, "cbggmft"));
            return 0;
        }

        // Registers the first scene and loads it, as the engine does at launch.
        public static void Boot()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            Player.AddScene("GameInit", GameInitScene.Build);
            Player.LoadScene("GameInit");
        }
    }
}
