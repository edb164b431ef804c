// Stand-in for the Sample Assets' CrossPlatformInputManager: virtual axes by name, which a
// virtual joystick (here the host) sets.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
