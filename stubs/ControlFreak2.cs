// Stand-in for ControlFreak2, the touch and keyboard input plug-in: the keys the host presses in a
// frame, and the touch-control rig.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        /// <summary>True in the frame in which the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.KeyDown(key);
        }
    }

    public class InputRig : MonoBehaviour
    {
    }
}
