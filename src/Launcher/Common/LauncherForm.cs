/*
 * Keeps the window caption in step with the deep link. The constructor sets it from the starting
 * link, and WndProc replaces it when a WM_COPYDATA of kind 2 carries a NotifyMessage for the same
 * product. Both paths read SettingsManager.ProductName, so it must be set before the form is
 * built.
 */
using Launcher.Common.DeepLinking;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Tools.PatchLibrary.Library.Settings;
using static Tools.GameLauncher.NativeMethods;

namespace Launcher.Common
{
    /// <summary>
    /// The launcher window: its caption shows the product name and the deep link it was handed.
    /// </summary>
    public class LauncherForm : Form
    {
        protected PictureBox pictureBox1;

        public LauncherForm(string deepLinkUrl)
        {
            InitializeComponent();
            ShowDeepLink(deepLinkUrl);
        }

        private void ShowDeepLink(string deepLinkUrl)
        {
            Text = deepLinkUrl == null ? SettingsManager.ProductName : SettingsManager.ProductName + " - " + deepLinkUrl;
        }

        // A later start of the same product hands its deep link over as a WM_COPYDATA of kind 2.
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                var data = Marshal.PtrToStructure<COPYDATASTRUCT>(m.LParam);
                if (data.dwData == new IntPtr(2))
                {
                    // The JSON is read as ANSI text up to its terminating zero; cbData is not
                    // consulted.
                    var message = NotifyMessage.Deserialize(Marshal.PtrToStringAnsi(data.lpData));
                    if (message.Product == SettingsManager.ProductName)
                    {
                        ShowDeepLink(message.DeepLinkArgument);
                        Activate();
                    }
                }
            }
            base.WndProc(ref m);
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Name = "pictureBox1";
            Controls.Add(pictureBox1);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
