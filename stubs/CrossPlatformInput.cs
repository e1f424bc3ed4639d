// Replacement of the standard assets' cross-platform input: the standalone input's axes, -1, 0 or
// 1 from the arrow keys.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) =>
            name == "Horizontal" ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow)
            : name == "Vertical" ? Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow)
            : 0f;

        static float Key(KeyCode key) => Input.GetKey(key) ? 1f : 0f;
    }
}
