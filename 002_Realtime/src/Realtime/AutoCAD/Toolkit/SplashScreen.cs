/*
 * A borderless WinForms splash form, 131 by 262, that shows a resource image centered and opens
 * centered on screen; Dispose also releases the components container when one exists.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    public class SplashScreen : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        public SplashScreen()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Realtime.AutoCAD.Toolkit.Properties.Resources.Realtime130x260;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(131, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.ResumeLayout(false);
        }
    }
}
