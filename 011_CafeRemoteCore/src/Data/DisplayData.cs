namespace CafeRemote.Core.Data
{
    /// <summary>
    /// One block of a remote screen: where it lies on a screen of ScreenWidth x ScreenHeight, its
    /// size, and its image bytes (PNG from DataUtils.BitmapToByteArray, then DynamicCompress).
    /// </summary>
    public class DisplayData
    {
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int BlockWidth { get; set; }
        public int BlockHeight { get; set; }
        public byte[] Data { get; set; }
    }
}
