/*
 * Starts the launcher once per product. It loads settings.config, applies its overrides and claims
 * a named mutex. The first instance runs the classroom form with any deep-link URL. A later
 * instance instead sends the product name and that URL, as JSON, to the running launcher's window
 * through WM_COPYDATA and then exits.
 */
using Launcher.Common.DeepLinking;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tools.PatchLibrary.Library.Settings;
using static Tools.GameLauncher.NativeMethods;
using static Tools.GameLauncher.NativeTools;
using strings = Launcher.Common.strings;
using ManifestReaderStrings = Tools.PatchLibrary.strings;

namespace Tools.GameLauncher
{
    internal static class Program
    {
        private static Mutex Mutex;

        private static Mutex GlobalMutex;

        private const string ExecutableName = "RenriVel-Classroom-Launcher";

        [STAThread]
        private static void Main()
        {
            // Any UI culture whose name starts with "zh" is replaced by fr-FR on both the thread
            // and the two resource classes, so formatting and localized strings stay consistent.
            if (CultureInfo.CurrentCulture.Name.StartsWith("zh"))
            {
                CultureInfo frenchCulture = CultureInfo.GetCultureInfo("fr-FR");
                Thread.CurrentThread.CurrentUICulture = frenchCulture;
                Thread.CurrentThread.CurrentCulture = frenchCulture;
                strings.Culture = frenchCulture;
                ManifestReaderStrings.Culture = frenchCulture;
            }
            if (!Debugger.IsAttached)
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }
            // The file is looked up relative to the working directory set above, and its overrides
            // are applied before ProductName is read for the mutex name.
            if (!File.Exists("settings.config"))
            {
                MessageBox.Show("Configuration file not found, please reinstall", "RenriVel");
                return;
            }
            SettingsOverrider.XmlDeserializeFromString<SettingsOverrider>(File.ReadAllText("settings.config")).Apply();
            string mutexName = "RenriVel_Patcher_Mutex_Name_" + SettingsManager.ProductName;
            Mutex = new Mutex(initiallyOwned: true, mutexName);
            GlobalMutex = new Mutex(initiallyOwned: true, "Global\\" + mutexName);
            var detector = new DeepLinkArgumentDetector(Environment.GetCommandLineArgs());
            string deepLinkUrl = detector.GetDeepLinkArgument();
            // Creating the mutex with initiallyOwned grants ownership only if this call created
            // it. A zero-timeout WaitOne then returns true for the first instance, and returns
            // false at once when another process holds the mutex.
            if (Mutex.WaitOne(TimeSpan.Zero, true))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(defaultValue: false);
                Application.Run(new ClassroomLauncherForm(deepLinkUrl));
                Mutex.ReleaseMutex();
                GlobalMutex.ReleaseMutex();
                return;
            }
            var message = new NotifyMessage
            {
                Product = SettingsManager.ProductName,
                DeepLinkArgument = deepLinkUrl
            };
            string messageJson = message.Serialize();
            var dataStruct = new COPYDATASTRUCT
            {
                dwData = new IntPtr(2),
                cbData = Encoding.Default.GetByteCount(messageJson) + 1,
                lpData = Marshal.StringToHGlobalAnsi(messageJson)
            };
            IntPtr copyDataStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(dataStruct));
            Marshal.StructureToPtr(dataStruct, copyDataStruct, fDeleteOld: false);
            IntPtr handle = FindHWND(ExecutableName);
            SendMessage(handle, WM_COPYDATA, IntPtr.Zero, copyDataStruct);
        }
    }
}
