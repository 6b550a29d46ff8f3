namespace Dorverix.CafeMessenger
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Image files and the base64 thumbnails that travel inside chat messages.
    /// </summary>
    internal static class ImageUtils
    {
        private static readonly string[] ImageExtensions = { ".bmp", ".jpg", ".jpeg", ".gif", ".png" };

        /// <summary>Longest side of a thumbnail, in pixels.</summary>
        private const int ThumbnailSize = 200;

        internal static bool IsImageFile(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            string ext = Path.GetExtension(path).ToLower();
            return Array.IndexOf(ImageExtensions, ext) >= 0;
        }

        /// <summary>
        /// The image file as base64 JPEG, scaled down to a thumbnail when asked. Null when the file
        /// cannot be read as an image.
        /// </summary>
        internal static string GetThumbnailString(string path, bool thumbnail)
        {
            try
            {
                using (Image src = Image.FromFile(path))
                {
                    double scale = thumbnail ? Math.Min(1d, (double)ThumbnailSize / Math.Max(src.Width, src.Height)) : 1d;
                    int width = Math.Max(1, (int)(src.Width * scale));
                    int height = Math.Max(1, (int)(src.Height * scale));

                    using (Bitmap bmp = new Bitmap(width, height))
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(src, 0, 0, width, height);
                        }
                        bmp.Save(stream, ImageFormat.Jpeg);
                        return Convert.ToBase64String(stream.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[ImageUtils.GetThumbnailString] File:{0} Ex:{1}", path, ex);
                return null;
            }
        }

        /// <summary>
        /// Decodes a base64 image. With copy set, the result is a bitmap that no longer needs the
        /// decoded stream. Null for empty data.
        /// </summary>
        internal static Image Base64StringToImage(string data, bool copy)
        {
            if (string.IsNullOrEmpty(data))
                return null;

            MemoryStream stream = new MemoryStream(Convert.FromBase64String(data));
            Image img = Image.FromStream(stream);
            if (!copy)
                return img;

            using (stream)
            using (img)
            {
                return new Bitmap(img);
            }
        }
    }
}
