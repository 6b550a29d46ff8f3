using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CafeRemote.Core;
using CafeRemote.Core.Data;
using CafeRemote.Core.Log;

namespace CafeRemote.Client.Manager
{
    /// <summary>
    /// Captures the shared area periodically through MakeDisplayBipmapHandler, cuts it into blocks
    /// and raises DisplayBlockChanged with the blocks whose image changed since the last capture
    /// (all of them on the first capture after a start or a screen size change).
    /// </summary>
    public class DisplayShareManager
    {
        public const int BLOCK_SIZE = 128;

        public delegate Bitmap MakeDisplayBitmap();

        public class DisplayBlockChangedEventArgs : EventArgs
        {
            public DisplayInfo[] DisplayInfos { get; private set; }

            public DisplayBlockChangedEventArgs(DisplayInfo[] dispInfos)
            {
                DisplayInfos = dispInfos;
            }
        }

        public event EventHandler<DisplayBlockChangedEventArgs> DisplayBlockChanged;

        public MakeDisplayBitmap MakeDisplayBipmapHandler { get; set; }

        /// <summary>
        /// Milliseconds between two captures.
        /// </summary>
        public int CaptureInterval { get; set; }

        private volatile bool _isRun;
        private Thread _captureTrd;
        private Size _lastSize;
        private Dictionary<Point, string> _lastBlockChecksums = new Dictionary<Point, string>();

        public DisplayShareManager()
        {
            CaptureInterval = 300;
        }

        public void StartDiplaySend()
        {
            if (_isRun)
                return;

            _isRun = true;
            _lastBlockChecksums.Clear();
            _captureTrd = new Thread(CaptureProc);
            _captureTrd.IsBackground = true;
            _captureTrd.Start();
        }

        /// <summary>
        /// Does not wait for the capture thread, which may be inside an Invoke of the UI thread that
        /// calls this; the thread ends after its current capture.
        /// </summary>
        public void StopDiplaySend()
        {
            _isRun = false;
        }

        private void CaptureProc()
        {
            // A thread left over from an earlier start ends once a newer one has replaced it.
            while (_isRun && _captureTrd == Thread.CurrentThread)
            {
                try
                {
                    var handler = MakeDisplayBipmapHandler;
                    if (handler != null)
                    {
                        using (Bitmap bmp = handler())
                        {
                            DisplayInfo[] changed = GetChangedBlocks(bmp);
                            if (_isRun && changed.Length > 0 && DisplayBlockChanged != null)
                                DisplayBlockChanged(this, new DisplayBlockChangedEventArgs(changed));
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Error("[DisplayShareManager.CaptureProc] Capture Fail... {0}", ex);
                }
                Thread.Sleep(CaptureInterval);
            }
        }

        private DisplayInfo[] GetChangedBlocks(Bitmap bmp)
        {
            if (bmp.Size != _lastSize)
            {
                _lastSize = bmp.Size;
                _lastBlockChecksums.Clear();
            }

            var result = new List<DisplayInfo>();
            for (int y = 0; y < bmp.Height; y += BLOCK_SIZE)
            {
                for (int x = 0; x < bmp.Width; x += BLOCK_SIZE)
                {
                    var rect = new Rectangle(x, y, Math.Min(BLOCK_SIZE, bmp.Width - x), Math.Min(BLOCK_SIZE, bmp.Height - y));
                    byte[] data;
                    using (Bitmap block = bmp.Clone(rect, bmp.PixelFormat))
                        data = DataUtils.BitmapToByteArray(block);
                    if (data == null)
                        continue;

                    string checksum = DataUtils.GenMD5ChecksumCode(data);
                    string last;
                    if (_lastBlockChecksums.TryGetValue(rect.Location, out last) && last == checksum)
                        continue;
                    _lastBlockChecksums[rect.Location] = checksum;

                    result.Add(new DisplayInfo
                    {
                        ScreenWidth = bmp.Width,
                        ScreenHeight = bmp.Height,
                        PositionX = x,
                        PositionY = y,
                        BlockWidth = rect.Width,
                        BlockHeight = rect.Height,
                        Data = DataUtils.DynamicCompress(data)
                    });
                }
            }
            return result.ToArray();
        }
    }
}
