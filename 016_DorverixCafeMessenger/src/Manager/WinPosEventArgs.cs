namespace Dorverix.CafeMessenger.Manager
{
    using System;

    /// <summary>
    /// Bounds and opacity of one named window, passed between WindowPosManager and its store.
    /// HasData tells whether a saved entry was found.
    /// </summary>
    internal class WinPosEventArgs : EventArgs
    {
        public WinPosEventArgs(string nickName)
        {
            NickName = nickName;
            Opacity = 1d;
        }

        public string NickName { get; private set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double Opacity { get; set; }
        public bool HasData { get; set; }
    }
}
