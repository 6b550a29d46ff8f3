/*
 * Converts colors to and from eight-digit AARRGGBB hex text and produces a recolored copy of a
 * bitmap, in which every pixel exactly equal to one ARGB value is replaced by another.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace Dorverix.Drawing
{
    /// <summary>
    /// Color Utils
    /// </summary>
    public sealed class ColorUtil
    {        
        /// <summary>
        /// Parses two hex digits each for alpha, red, green and blue; "80FF0000" gives red at alpha
        /// 128. Any length other than 8 returns opaque RGB(240,240,240). A non-hex character in an
        /// 8-character string makes Convert.ToInt32 throw FormatException, and a null string throws
        /// on Length.
        /// </summary>
        public static Color ColorFromHexString(string hexColor)
        {
            if (hexColor.Length == 8)
            {
                return Color.FromArgb(
                        Convert.ToInt32(hexColor.Substring(0, 2), 16),
                        Convert.ToInt32(hexColor.Substring(2, 2), 16),
                        Convert.ToInt32(hexColor.Substring(4, 2), 16),
                        Convert.ToInt32(hexColor.Substring(6, 2), 16));
            }
            else
            {
                return Color.FromArgb(240, 240, 240);
            }
        }

        public static string ColorToHexString(Color color)
        {
            // X8 pads to eight uppercase digits, so Color.Empty (ARGB 0) becomes "00000000".
            return color.ToArgb().ToString("X8");
        }

        public static Bitmap ColorChange(Bitmap source,Color origin,Color target)
        {
            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            // Locking as 32bpp ARGB makes each pixel one int that compares directly with
            // Color.ToArgb. The source is only read and is unlocked before any pixel changes.
            BitmapData bmd = source.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			IntPtr srcHandle = bmd.Scan0;
			int stride = bmd.Stride;
			int sourceBuffer = source.Width * source.Height;
			int[] decBuffer = new Int32[sourceBuffer];
			Marshal.Copy(srcHandle, decBuffer, 0, sourceBuffer);
            source.UnlockBits(bmd);

            int originInt = origin.ToArgb();
            int targetInt = target.ToArgb();
            // The comparison includes alpha, so a pixel that differs from origin only in alpha
            // stays unchanged.
            for (int i = 0; i < sourceBuffer; ++i)
            {
                if (decBuffer[i] == originInt)
                {
                    decBuffer[i] = targetInt;
                }
            }

            // The wrapper Bitmap uses the pinned array as its pixel memory, so the array must stay
            // pinned until the wrapper is drawn and disposed. Drawing into resultBit gives the
            // caller a bitmap with its own memory, after which the pin is released.
            var pinnedArray = GCHandle.Alloc(decBuffer, GCHandleType.Pinned);          
            Bitmap result = new Bitmap(
                source.Width,
                source.Height,
				stride,
				PixelFormat.Format32bppArgb,
                pinnedArray.AddrOfPinnedObject());

            Bitmap resultBit = new Bitmap(source.Width,source.Height);
            Graphics g = Graphics.FromImage(resultBit);
            g.DrawImage(result, new Rectangle(0,0,source.Width,source.Height),0,0,source.Width,source.Height,GraphicsUnit.Pixel);
            result.Dispose();
            pinnedArray.Free();
            g.Dispose();
            return resultBit;
        }
    }
}
