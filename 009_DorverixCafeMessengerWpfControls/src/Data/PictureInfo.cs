using System.Drawing;
using System.Windows.Media.Imaging;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.CafeMessenger.WpfControls.Utils;

namespace Dorverix.CafeMessenger.WpfControls.Data
{
    /// <summary>
    /// A user's picture as the chat views show it. ChecksumCode (MD5 of the bitmap) tells a changed
    /// picture from the one a message already shows.
    /// </summary>
    public class PictureInfo
    {
        public string ChecksumCode { get; private set; }
        public BitmapSource Picture { get; private set; }

        public PictureInfo(Bitmap picture)
        {
            ChecksumCode = AppUtil.ChecksumGenerator(ChecksumAlgorithm.MD5, picture);
            Picture = DrawingUtil.BitmapToBitmapSource(picture);
            // Pictures arrive on the messenger's threads and are shown on the view's thread.
            Picture.Freeze();
        }
    }
}
