/*
 * Win32 declarations for passing data between windows.
 */
using System;
using System.Runtime.InteropServices;

namespace Tools.GameLauncher
{
    internal static class NativeMethods
    {
        public const int WM_COPYDATA = 0x004A;

        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// The kind tag; LauncherForm acts only on 2.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
