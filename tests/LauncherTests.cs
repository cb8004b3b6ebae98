/*
 * Exercises deep-link handling: argument detection, start-up under a foreign culture, and
 * forwarding a link to a running window. The start test drives the entry point on its own thread
 * and closes the first open form from an Application.Idle handler. Deliver skips real messaging
 * and calls the protected WndProc through reflection.
 */
using Launcher.Common.DeepLinking;
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tools.GameLauncher;
using Tools.PatchLibrary.Library.Settings;
using Xunit;
using static Tools.GameLauncher.NativeMethods;

namespace Launcher.Tests
{
    public class LauncherTests
    {
        [Fact]
        public void DetectorTakesTheFirstLinkAfterTheExecutablePath()
        {
            // Index 0 is skipped though it is a link; "-v" is not absolute and "/tmp/x" is either
            // not absolute or a file URI, so join/42 wins over the later join/7.
            Assert.Equal("renrivel://join/42", new DeepLinkArgumentDetector(new[] { "renrivel://self", "-v", "/tmp/x", "renrivel://join/42", "renrivel://join/7" }).GetDeepLinkArgument());
            Assert.Null(new DeepLinkArgumentDetector(new[] { "launcher.exe", "-v", "/tmp/x" }).GetDeepLinkArgument());
        }

        [Fact]
        public void StartUnderChineseCultureOpensTheWindowInFrench()
        {
            string caption = null, culture = null;
            int iconWidth = 0;
            var thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                EventHandler close = null;
                close = (sender, e) =>
                {
                    // Unhooking first makes the handler run once, since Idle fires repeatedly.
                    Application.Idle -= close;
                    Form form = Application.OpenForms[0];
                    caption = form.Text;
                    iconWidth = form.Icon.Width;
                    form.Close();
                };
                Application.Idle += close;
                // The assertions below expect this call to switch the thread's culture and both
                // string tables to fr-FR.
                typeof(ClassroomLauncherForm).Assembly.EntryPoint.Invoke(null, null);
                culture = Thread.CurrentThread.CurrentCulture.Name;
            });
            // WinForms windows need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Equal("Classroom", caption);
            Assert.Equal(16, iconWidth);
            Assert.Equal("fr-FR", culture);
            Assert.Equal("fr-FR", Launcher.Common.strings.Culture.Name);
            Assert.Equal("fr-FR", Tools.PatchLibrary.strings.Culture.Name);
        }

        [Fact]
        public void ForwardedLinkReachesOnlyTheWindowOfTheSameProduct()
        {
            SettingsManager.ProductName = "Classroom";
            using (var form = new ClassroomLauncherForm("renrivel://join/42"))
            {
                Assert.Equal("Classroom - renrivel://join/42", form.Text);
                // Another product's message must leave the caption unchanged.
                Deliver(form, "Other", "renrivel://join/9");
                Assert.Equal("Classroom - renrivel://join/42", form.Text);
                Deliver(form, "Classroom", "renrivel://join/7");
                Assert.Equal("Classroom - renrivel://join/7", form.Text);
            }
        }

        // Builds the message as Program does and hands it to the form's WndProc.
        private static void Deliver(Form form, string product, string link)
        {
            string messageJson = new NotifyMessage { Product = product, DeepLinkArgument = link }.Serialize();
            // cbData counts the ANSI bytes plus the terminating zero, e.g. 10 bytes of JSON gives
            // 11.
            var dataStruct = new COPYDATASTRUCT
            {
                dwData = new IntPtr(2),
                cbData = Encoding.Default.GetByteCount(messageJson) + 1,
                lpData = Marshal.StringToHGlobalAnsi(messageJson)
            };
            IntPtr copyDataStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(dataStruct));
            Marshal.StructureToPtr(dataStruct, copyDataStruct, fDeleteOld: false);
            // LParam points at the struct copy; the handler ignores the window handle.
            var args = new object[] { Message.Create(IntPtr.Zero, WM_COPYDATA, IntPtr.Zero, copyDataStruct) };
            typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }
    }
}
