using System;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// Base of the command results. Built from a reply header it takes the header's success and
    /// its four-character response code ("svok"); ResultCode is the code's last two characters
    /// ("ok", "e1"), which the handlers switch on.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        public bool Success { get; set; }

        public string ResponseCode { get; set; }

        public string ResultCode
        {
            get { return CommandHeaderVer6.GetResultCode(ResponseCode); }
        }

        public string ErrorMessage { get; set; }

        public object Tag { get; set; }

        public CommandEventArgs()
        {
        }

        public CommandEventArgs(bool success)
        {
            Success = success;
        }

        public CommandEventArgs(ICommandHeader header)
        {
            if (header == null)
                return;

            Success = header.ResponseSuccess;
            CommandHeaderVer6 header6 = header as CommandHeaderVer6;
            if (header6 != null)
                ResponseCode = header6.ResponseCode;
        }
    }
}
