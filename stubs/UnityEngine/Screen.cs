// Stand-in for UnityEngine.Screen: a landscape phone screen whose orientation the game may set. Set to
// AutoRotation, the screen follows the device among the orientations auto-rotation allows (either
// landscape side; the portrait ones only when allowed), keeping its side when the device turns to
// another, and reading the orientation gives that side.
namespace UnityEngine
{
    public static class Screen
    {
        private static ScreenOrientation _orientation = ScreenOrientation.LandscapeLeft;
        private static ScreenOrientation side = ScreenOrientation.LandscapeLeft;

        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static ScreenOrientation orientation
        {
            get
            {
                Follow();
                return side;
            }
            set
            {
                _orientation = value;
                if (value != ScreenOrientation.AutoRotation)
                    side = value;
                Follow();
            }
        }

        // Called when the device turns, and on each read: under auto-rotation the screen takes the
        // device's side if it is one that auto-rotation allows.
        internal static void Follow()
        {
            if (_orientation != ScreenOrientation.AutoRotation)
                return;
            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.LandscapeLeft: side = ScreenOrientation.LandscapeLeft; break;
                case DeviceOrientation.LandscapeRight: side = ScreenOrientation.LandscapeRight; break;
                case DeviceOrientation.Portrait when autorotateToPortrait: side = ScreenOrientation.Portrait; break;
                case DeviceOrientation.PortraitUpsideDown when autorotateToPortraitUpsideDown: side = ScreenOrientation.PortraitUpsideDown; break;
            }
        }

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            _orientation = side = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = false;
            autorotateToPortraitUpsideDown = false;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }
}
