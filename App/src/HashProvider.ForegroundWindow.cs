// Stand-in for the device's native foreground-window call (the handheld's system library, not
// available here): the window in front is the screen the program opened last.
using System;

namespace App
{
    internal static partial class HashProvider
    {
        /// <summary>The window in front: the screen opened last (ScreenBase's modal stack), none
        /// while no screen is open.</summary>
        public static IntPtr GetForegroundWindow()
        {
            return ScreenBase.ActiveScreen == null ? IntPtr.Zero : ScreenBase.ActiveScreen.Handle;
        }
    }
}
