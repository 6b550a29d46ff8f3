/*
 * Shared base for the keyboard and mouse control event data. It adds a control sequence number,
 * which derived constructors fill from the JSON field seq.
 */
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.Client.Commanders.Events
{
    internal class DeviceControlEventArgs : CommandEventArgs
    {
        /// <summary>
        /// This stays 0 unless a derived constructor sets it, because this constructor only passes
        /// the header to the base.
        /// </summary>
        public long ControlSequence { get; protected set; }

        public DeviceControlEventArgs(Header header)
            : base(header)
        {
        }
    }
}
