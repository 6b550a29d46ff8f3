using System;
using Dorverix.CafeMessenger.Core.Commands;

namespace Dorverix.CafeMessenger.Commands
{
    public class CommandInfoEventArgs : EventArgs
    {
        /// <summary>
        /// 송신 헤더
        /// </summary>
        private ICommandHeader _sendHeader;
        /// <summary>
        /// 수신 헤더
        /// </summary>
        private ICommandHeader _recvHeader;

        /// <summary>
        /// 송신 시작 시간
        /// </summary>
        private DateTime _sendStartTime;
        /// <summary>
        /// 송신 완료 시간
        /// </summary>
        private DateTime _sendEndTime;
        /// <summary>
        /// 수신 시작 시간
        /// </summary>
        private DateTime _recvStartTime;
        /// <summary>
        /// 수신 완료 시간
        /// </summary>
        private DateTime _recvEndTime;

        /// <summary>
        /// 송신 물리 크기 (byte)
        /// </summary>
        private Int64 _sendSize;
        /// <summary>
        /// 수신 물리 크기
        /// </summary>
        private Int64 _recvSize;

        /// <summary>
        /// 송신 헤더
        /// </summary>
        public ICommandHeader SendHeader
        {
            get { return this._sendHeader; }
        }

        /// <summary>
        /// 수신 헤더
        /// </summary>
        public ICommandHeader ReceiveHeader
        {
            get { return this._recvHeader; }
        }

        /// <summary>
        /// 송신 시작 시간
        /// </summary>
        public DateTime SendStartTime
        {
            get { return this._sendStartTime; }
        }

        /// <summary>
        /// 송신 완료 시간
        /// </summary>
        public DateTime SendEndTime
        {
            get { return this._sendEndTime; }
        }

        /// <summary>
        /// 수신 시작 시간
        /// </summary>
        public DateTime ReceiveStartTime
        {
            get { return this._recvStartTime; }
        }

        /// <summary>
        /// 수신 완료 시간
        /// </summary>
        public DateTime ReceiveEndTime
        {
            get { return this._recvEndTime; }
        }

        /// <summary>
        /// 요청시 응답을기다리는 메시지인지 여부
        /// </summary>
        public Boolean HasRequest
        {
            // True only when a request was sent and its header kept. The
            // send-based times below are only meaningful when this flag is set.
            get { return this._sendHeader != null; }
        }

        /// <summary>
        /// 송신 소요 시간 (Millisecond)
        /// </summary>
        public Double SendElapsedTime
        {
            get
            {
                if (!HasRequest)
                    return 0;
                return this._sendEndTime.Subtract(this._sendStartTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// 송신 후 수신 준비 소요 시간 (Millisecond)
        /// </summary>
        public Double PendingElapsedTime
        {
            get
            {
                if (!HasRequest)
                    return 0;
                // This is the wait between the end of sending and the start of the reply. For
                // example, a send that ends at 10.000 s and a receive that starts at 10.250 s
                // gives 250 ms.
                return this._recvStartTime.Subtract(this._sendEndTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// 수신 소요 시간 (Millisecond)
        /// </summary>
        public Double ReceiveElapsedTime
        {
            get
            {
                return this._recvEndTime.Subtract(this._recvStartTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// 총 소요 시간 (Millisecond)
        /// </summary>
        public Double TotalElapsedTime
        {
            get
            {
                // Without a request, only the receive time is counted, because the send times are
                // MinValue or unset.
                if (!HasRequest)
                    return ReceiveElapsedTime;
                return this._recvEndTime.Subtract(this._sendStartTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// 송신 물리 크기 (byte)
        /// </summary>
        public Int64 SendSize
        {
            get { return this._sendSize; }
        }

        /// <summary>
        /// 수신 물리 크기 (byte)
        /// </summary>
        public Int64 ReceiveSize
        {
            get { return this._recvSize; }
        }

        /// <summary>
        /// 요청 메시지 없는, 수신받은 정보 생성자
        /// </summary>
        /// <param name="recvEventArgs"></param>
        public CommandInfoEventArgs(CommandCoreEventArgs recvEventArgs)
        {
            this._sendHeader = null;

            // MinValue marks "no request"; subtracting it from real times would give huge numbers,
            // which is why the elapsed-time properties test HasRequest first.
            this._sendStartTime = DateTime.MinValue;
            this._sendEndTime = DateTime.MinValue;

            this._sendSize = 0;

            SetReceive(recvEventArgs);
        }

        /// <summary>
        /// 요청 메시지를 포함하는, 수신 받은 정보 생성자
        /// </summary>
        /// <param name="sendCommand"></param>
        /// <param name="recvEventArgs"></param>
        public CommandInfoEventArgs(Command sendCommand, CommandCoreEventArgs recvEventArgs)
        {
            // If the received args are not a response, the send fields keep their defaults: a null
            // header, zero size and MinValue times.
            if (recvEventArgs.IsResponse)
            {
                this._sendHeader = sendCommand.Header;

                this._sendStartTime = sendCommand.StartTime;
                this._sendEndTime = sendCommand.EndTime;
                
                this._sendSize = sendCommand.Size;
            }

            SetReceive(recvEventArgs);
        }

        /// <summary>
        /// 수신자 동작
        /// </summary>
        /// <param name="e"></param>
        private void SetReceive(CommandCoreEventArgs e)
        {
            this._recvHeader = e.Header;

            this._recvStartTime = e.StartTime;
            this._recvEndTime = e.EndTime;
            
            this._recvSize = e.Size;
        }
    }
}
