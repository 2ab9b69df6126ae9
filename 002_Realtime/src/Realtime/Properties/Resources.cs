using System.Drawing;

namespace Realtime.AutoCAD.Toolkit.Properties
{
    /// <summary>
    /// Images of the plug-in. The splash image is not shipped, so a blank placeholder of the size
    /// its name gives (130 wide, 260 high) is made on first use.
    /// </summary>
    internal class Resources
    {
        private static Bitmap realtime130x260;

        internal static Bitmap Realtime130x260
        {
            get
            {
                if (realtime130x260 == null)
                    realtime130x260 = new Bitmap(130, 260);
                return realtime130x260;
            }
        }
    }
}
