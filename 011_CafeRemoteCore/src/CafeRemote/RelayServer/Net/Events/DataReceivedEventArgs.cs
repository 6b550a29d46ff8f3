using System;
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.RelayServer.Net.Events
{
    /// <summary>
    /// Data received event
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Communication Data
        /// </summary>
        public Header ReceiveData { get; private set; }

        /// <summary>
        /// Additional Tag
        /// </summary>
        public object Tag { get; set; }
        
        public DataReceivedEventArgs(Header header)
        {
            // A null header is accepted; ToString below falls back to the type name for it.
            this.ReceiveData = header;
        }

        /// <summary>
        /// Information String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Delegates to the header so logs show the message contents rather than the event
            // type.
            if (this.ReceiveData != null)
            {
                return this.ReceiveData.ToString();
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
