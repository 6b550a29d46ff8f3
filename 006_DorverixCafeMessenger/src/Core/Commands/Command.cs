/*
 * Wraps one message for sending: an owner object, a command header and a payload that is a string,
 * a byte array or a stream, all fixed by the constructor. StartTime, EndTime and Size have public
 * setters, and ElapsedTime is the difference between the two stamps. The header supplies both the
 * request flag and UniqueID. Listeners attach to SendCompleted and SendFailure, and
 * CallbackHandler stores an arbitrary delegate alongside the command.
 */
using System;
using System.IO;

namespace Dorverix.CafeMessenger.Core.Commands
{
    public class Command
    {
        public event EventHandler SendCompleted;
        public event EventHandler<ErrorEventArgs> SendFailure;

        #region Fields
        private object _owner;

        private ICommandHeader _header;

        private object _data;

        private DateTime _startTime;

        private DateTime _endTime;

        private long _size;
        #endregion

        #region Properties
        public object Owner
        {
            get { return _owner; }
        }

        public ICommandHeader Header
        {
            get { return _header; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public double ElapsedTime
        {
            get
            {
                // Milliseconds from StartTime to EndTime: a start of 10:00:00.000 and an end of
                // 10:00:01.250 give 1250. An EndTime left at its default gives a large negative
                // value.
                return _endTime.Subtract(_startTime).TotalMilliseconds;
            }
        }

        public bool IsRequestCommand
        {
            get
            {
                bool isReq = false;
                // Tests only the Request bit of the header's flag value, so other bits set
                // alongside it do not change the answer; the header must be non-null.
                isReq = (_header.CommandType & CommandType.Request) == CommandType.Request;
                return isReq;
            }
        }

        public string Data
        {
            get
            {
                // Returns the payload only when its runtime type name matches String. Byte-array
                // and stream payloads give null here and must be read through ObjectData.
                if (_data == null)
                {
                    return null;
                }
                else if (String.Compare(_data.GetType().Name, typeof(string).Name) == 0)
                {
                    return _data as string;
                }
                return null;
            }
        }

        public object ObjectData
        {
            get { return _data; }
        }

        public long UniqueID
        {
            get { return _header.UniqueId; }
        }

        public Delegate CallbackHandler { get; set; }
        #endregion

        #region Constructors
        public Command(object owner, ICommandHeader header, string data)
        {
            _owner = owner;
            _header = header;
            _data = data;
        }

        public Command(object owner, ICommandHeader header, byte[] data)
        {
            _owner = owner;
            _header = header;
            _data = data;
        }

        public Command(object owner, ICommandHeader header, Stream stream)
        {
            _owner = owner;
            _header = header;
            _data = stream;
        }

        ~Command()
        {
            SendCompleted = null;
            SendFailure = null;
        }
        #endregion

        #region Methods: Handle - Event Triggering
        private void OnSendCompleted(object sender, EventArgs e)
        {
            if (SendCompleted != null)
            {
                SendCompleted(sender, e);
            }
        }

        private void OnSendFailure(object sender, ErrorEventArgs e)
        {
            if (SendFailure != null)
            {
                SendFailure(sender, e);
            }
        }
        #endregion

    }
}
