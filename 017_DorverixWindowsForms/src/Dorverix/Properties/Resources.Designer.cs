using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Dorverix.Properties
{
    /// <summary>
    /// The library's images and strings, from Resources.resx beside this file. Each image
    /// property returns a new Bitmap that the caller owns.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Dorverix.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static Bitmap GetBitmap(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static Bitmap ColorPalette => GetBitmap("ColorPalette");

        internal static Bitmap Default_Button => GetBitmap("Default_Button");

        internal static string Default_ButtonInfo => ResourceManager.GetString("Default_ButtonInfo", Culture);

        internal static Bitmap Default_FlatButton => GetBitmap("Default_FlatButton");

        internal static string Default_FlatButtonInfo => ResourceManager.GetString("Default_FlatButtonInfo", Culture);

        internal static Bitmap OpacityBar_bg => GetBitmap("OpacityBar_bg");

        internal static Bitmap OpacityBar_btn => GetBitmap("OpacityBar_btn");

        internal static Bitmap special_chars => GetBitmap("special_chars");
    }
}
