/*
 * Gives the ribbon image properties their bitmaps through one cache. Each property passes its own
 * name, via nameof, and a pixel size to Blank. The first read of a property creates its bitmap and
 * stores it in a static dictionary, and later reads return that same Bitmap instance. The cache
 * owns these images for the life of the process.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Realtime.Common.Resources.Properties
{
    /// <summary>
    /// The ribbon images. Each is a blank (transparent) square of the size its name gives,
    /// made on first use and kept.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Uses the default comparer, which is ordinal and case-sensitive. Entries are never
        /// removed, so one Bitmap per name stays alive and is shared by every caller.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> m_dicImages = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Returns the stored bitmap when the name is already a key. Otherwise it makes a pintSize
        /// by pintSize image and stores it. The size only counts on that first call: a later call
        /// with the same name gets the stored image whatever size it passes.
        /// </summary>
        private static Bitmap Blank(string pstrName, int pintSize)
        {
            if (!m_dicImages.TryGetValue(pstrName, out Bitmap lbmpImage))
            {
                lbmpImage = new Bitmap(pintSize, pintSize);
                // Add is safe here because TryGetValue has just shown the key is absent.
                m_dicImages.Add(pstrName, lbmpImage);
            }
            return lbmpImage;
        }

        /// <summary>
        /// The size passed matches the suffix of the property name; for example, ROnly3D_256px is
        /// keyed "ROnly3D_256px" and is 256 by 256. Because nameof supplies the key, renaming a
        /// property renames its key too.
        /// </summary>
        public static Bitmap ROnly3D_16px => Blank(nameof(ROnly3D_16px), 16);
        public static Bitmap ROnly3D_32px => Blank(nameof(ROnly3D_32px), 32);
        public static Bitmap ROnly3D_256px => Blank(nameof(ROnly3D_256px), 256);
        public static Bitmap Edit_16px => Blank(nameof(Edit_16px), 16);
        public static Bitmap Edit_32px => Blank(nameof(Edit_32px), 32);
        public static Bitmap Edit_96px => Blank(nameof(Edit_96px), 96);
        public static Bitmap View_16px => Blank(nameof(View_16px), 16);
        public static Bitmap View_32px => Blank(nameof(View_32px), 32);
        public static Bitmap View_96px => Blank(nameof(View_96px), 96);
        public static Bitmap Remove_Image_16px => Blank(nameof(Remove_Image_16px), 16);
        public static Bitmap Remove_Image_32px => Blank(nameof(Remove_Image_32px), 32);
        public static Bitmap Remove_Image_96px => Blank(nameof(Remove_Image_96px), 96);
        public static Bitmap Disposal_16px => Blank(nameof(Disposal_16px), 16);
        public static Bitmap Disposal_32px => Blank(nameof(Disposal_32px), 32);
        public static Bitmap Disposal_96px => Blank(nameof(Disposal_96px), 96);
        public static Bitmap Pin_16px => Blank(nameof(Pin_16px), 16);
        public static Bitmap Pin_32px => Blank(nameof(Pin_32px), 32);
        public static Bitmap Pin_96px => Blank(nameof(Pin_96px), 96);
        public static Bitmap Line_Width_16px => Blank(nameof(Line_Width_16px), 16);
        public static Bitmap Line_Width_32px => Blank(nameof(Line_Width_32px), 32);
        public static Bitmap Line_Width_96px => Blank(nameof(Line_Width_96px), 96);
        public static Bitmap Mother_16px => Blank(nameof(Mother_16px), 16);
        public static Bitmap Mother_32px => Blank(nameof(Mother_32px), 32);
        public static Bitmap Mother_96px => Blank(nameof(Mother_96px), 96);
        public static Bitmap Versions_16px => Blank(nameof(Versions_16px), 16);
        public static Bitmap Versions_32px => Blank(nameof(Versions_32px), 32);
        public static Bitmap Versions_96px => Blank(nameof(Versions_96px), 96);
        public static Bitmap Scout_Knot_16px => Blank(nameof(Scout_Knot_16px), 16);
        public static Bitmap Scout_Knot_32px => Blank(nameof(Scout_Knot_32px), 32);
        public static Bitmap Scout_Knot_96px => Blank(nameof(Scout_Knot_96px), 96);
        /// <summary>
        /// Lower-case names such as clone_16px are their own keys, because the dictionary compares
        /// case.
        /// </summary>
        public static Bitmap clone_16px => Blank(nameof(clone_16px), 16);
        public static Bitmap clone_32px => Blank(nameof(clone_32px), 32);
        public static Bitmap clone_96px => Blank(nameof(clone_96px), 96);
        public static Bitmap wipes_16px => Blank(nameof(wipes_16px), 16);
        public static Bitmap wipes_32px => Blank(nameof(wipes_32px), 32);
        public static Bitmap wipes_96px => Blank(nameof(wipes_96px), 96);
    }
}
