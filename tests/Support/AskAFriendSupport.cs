// Ask-a-friend set-up shared by its tests: a level loaded as the game does, the game's log (where the
// Java stand-in writes the share intent) and the card read back from screenshot.png.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

namespace Game.Tests.Support
{
    public static class AskAFriendSupport
    {
        // A puzzle scene with nothing to solve: the main camera and the root "puzzle" object.
        public static void EmptyPuzzle()
        {
            PuzzleScene.MainCamera();
            new GameObject("puzzle").AddComponent<PuzzleBase>();
        }

        // Runs the action and returns what the game logged meanwhile.
        public static string Logged(Action action)
        {
            TextWriter stdout = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return log.ToString();
        }

        // The share card was rendered at the screen's size in the level's background colour, written to
        // screenshot.png and handed to the phone's share chooser.
        public static void AssertShared(GameManager game, string log)
        {
            byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "screenshot.png"));
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
            Assert.Equal(Screen.width, BigEndian(png, 16));
            Assert.Equal(Screen.height, BigEndian(png, 20));
            Color32 back = game.GetCurrentLevelData().puzzleBackColor;
            Assert.Equal(new byte[] { back.r, back.g, back.b, back.a }, FirstPixel(png));
            Assert.Contains("\"Help me solve a puzzle!\"", log);
            Assert.Contains("file://" + GameManager.ScreenShotFilePath, log);
            Assert.Contains(".startActivity(", log);
        }

        private static int BigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }

        // The first row's first RGBA pixel (after the row's filter byte) of the image data.
        private static byte[] FirstPixel(byte[] png)
        {
            var data = new MemoryStream();
            for (int at = 8; at < png.Length; )
            {
                int length = BigEndian(png, at);
                if (System.Text.Encoding.ASCII.GetString(png, at + 4, 4) == "IDAT")
                    data.Write(png, at + 8, length);
                at += length + 12;
            }
            data.Position = 0;
            var pixel = new byte[5];
            using (var z = new ZLibStream(data, CompressionMode.Decompress))
                z.ReadExactly(pixel, 0, 5);
            return pixel[1..];
        }
    }
}
