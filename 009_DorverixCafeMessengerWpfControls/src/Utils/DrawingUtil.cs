/*
 * Converts a GDI+ Bitmap into a WPF BitmapSource so that images from System.Drawing can be shown
 * in WPF controls.
 */
using System;
using System.Windows;

using System.Drawing;

namespace Dorverix.CafeMessenger.WpfControls.Utils {
    class DrawingUtil {
        [System.Runtime.InteropServices.DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        public static System.Windows.Media.Imaging.BitmapSource BitmapToBitmapSource(Bitmap source) {
            // GetHbitmap creates a new GDI bitmap handle that the caller must free.
            IntPtr ip = source.GetHbitmap();
            System.Windows.Media.Imaging.BitmapSource bs = null;
            try {
                bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            } finally {
                // The finally block deletes the handle even when the conversion throws, so no GDI
                // handle is left behind by any call.
                DeleteObject(ip);
            }
            return bs;
        }
    }
}
