using System;

namespace Dorverix.CafeMessenger.Data.Info
{
    /// <summary>
    /// A named counter (CountInfo.CountKeys) and its new value.
    /// </summary>
    public class CountChangeEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public int Count { get; private set; }

        public CountChangeEventArgs(string name, int count)
        {
            Name = name;
            Count = count;
        }
    }
}
