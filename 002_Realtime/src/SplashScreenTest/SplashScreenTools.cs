/*
 * On extension load, shows a borderless, semi-transparent, topmost splash form over the AutoCAD
 * main window for three seconds, then closes it. Initialize blocks its thread meanwhile; Terminate
 * does nothing.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.Threading;

using WF = System.Windows.Forms;
using Realtime.AutoCAD.Toolkit;

namespace SplashScreenTest
{
    class SplashScreenTools
    {
        public class Startup : IExtensionApplication
        {
            public void Initialize()
            {
                SplashScreen splashScreen = new SplashScreen();
                splashScreen.StartPosition = WF.FormStartPosition.CenterScreen;
                splashScreen.FormBorderStyle = WF.FormBorderStyle.None;
                splashScreen.Opacity = 0.8;
                splashScreen.TopMost = true;
                splashScreen.ShowInTaskbar = false;
                Application.ShowModelessDialog(Application.MainWindow.Handle, splashScreen, false);
                // Paints the form at once, since the sleep below stops the thread from handling
                // paint messages.
                splashScreen.Update();
                Thread.Sleep(3000); // Makes form shows for 3000 milliseconds
                splashScreen.Close();
            }

            public void Terminate() { }
        }
    }
}
