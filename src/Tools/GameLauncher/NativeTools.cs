using System;
using System.Diagnostics;
using System.Linq;

namespace Tools.GameLauncher
{
    internal static class NativeTools
    {
        // The main window of another running process with that executable name, or IntPtr.Zero.
        public static IntPtr FindHWND(string executableName)
        {
            int self = Process.GetCurrentProcess().Id;
            return Process.GetProcessesByName(executableName).Where(p => p.Id != self).Select(p => p.MainWindowHandle).FirstOrDefault(h => h != IntPtr.Zero);
        }
    }
}
