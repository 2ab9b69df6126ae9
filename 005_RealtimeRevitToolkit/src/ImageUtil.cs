/*
 * Reads WPF bitmaps from an assembly's manifest resources, using the executing assembly when none
 * is given. An empty name or a missing resource gives the shared default image, and any exception
 * gives null.
 */
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Realtime.Revit.Toolkit
{
    // Find a suitable image from embedded resource dll.

    public class ImageUtil
    {
        /// <summary>
        /// Loaded during static initialization through the same method, so if this resource is
        /// missing, the default it returns is still null.
        /// </summary>
        static readonly BitmapSource DefaultLargeImage = GetEmbeddedImage(
          Assembly.GetExecutingAssembly(), 
          "Redbolts.Blog.RibbonTab2011.Images.RevitLove16.png");

        public static BitmapSource GetEmbeddedImage(string imageFullName)
        {
            return GetEmbeddedImage(Assembly.GetExecutingAssembly(), imageFullName);
        }

        public static BitmapSource GetEmbeddedImage(Assembly assembly, 
            string imageFullName)
        {
            try
            {
                if (!string.IsNullOrEmpty(imageFullName))
                {
                    // The resource name must be the full manifest name, including the namespace
                    // prefix.
                    Stream stream = assembly.GetManifestResourceStream(imageFullName);
                    if (stream != null)
                    {
                        return BitmapFrame.Create(stream);
                    }
                }
                return DefaultLargeImage;
            }
            catch
            {
                return null;
            }
        }
    }
}
