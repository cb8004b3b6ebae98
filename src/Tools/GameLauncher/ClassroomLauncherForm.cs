/*
 * Launcher window whose constructor passes the deep-link URL to the LauncherForm base and then
 * applies this form's own client size, scaling and icon on top of it.
 */
using Launcher.Common;
using System.ComponentModel;
using System.Drawing;

namespace Tools.GameLauncher
{
    public class ClassroomLauncherForm : LauncherForm
    {
        private IContainer components;

        public ClassroomLauncherForm(string deepLinkUrl) : base(deepLinkUrl)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ClassroomLauncherForm));
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // ClassroomLauncherForm
            // 
            AutoScaleDimensions = new SizeF(9F, 20F);
            ClientSize = new Size(1002, 712);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ClassroomLauncherForm";
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
