using System;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// Command 통신이 수행된 후 Command 정보를 처리한다.
    /// </summary>
    public class WMCommandInfoEventArgs : EventArgs
    {
        /// <summary>
        /// 송신한 Header
        /// </summary>
        public IWMCommandHeader SendHeader { get; private set; }
        /// <summary>
        /// 수신한 Header
        /// </summary>
        public IWMCommandHeader ReceiveHeader { get; private set; }
        /// <summary>
        /// 송신 시작 시간
        /// </summary>
        public DateTime SendStartTime { get; private set; }
        /// <summary>
        /// 송신 완료 시간
        /// </summary>
        public DateTime SendEndTime { get; private set; }
        /// <summary>
        /// 수신 시작 시간
        /// </summary>
        public DateTime ReceiveStartTime { get; private set; }
        /// <summary>
        /// 수신 완료 시간
        /// </summary>
        public DateTime ReceiveEndTime { get; private set; }
        /// <summary>
        /// 요청을 가지고 있는지 확인한다.
        /// </summary>
        public bool HasRequest { get { return this.SendHeader != null && this.SendHeader.CommandType == WMCommandType.Request; } }
        /// <summary>
        /// 송신한 시간, 요청이 없을 경우 0
        /// </summary>
        public double SendElapsedTime
        {
            get
            {
                // Elapsed times are in milliseconds; with no request, 0 is returned regardless of
                // the stored times.
                return this.HasRequest ? TimeSpan.FromTicks(SendEndTime.Ticks - SendStartTime.Ticks).TotalMilliseconds : 0;
            }
        }
        /// <summary>
        /// 수신자가 처리하는데 걸린 시간, 요청이 없을 경우 0
        /// </summary>
        public double PendingElapsedTime
        {
            get
            {
                // Time between the end of sending and the start of receiving; if the send times
                // were never set, there is no request and 0 is returned.
                return this.HasRequest ? TimeSpan.FromTicks(ReceiveStartTime.Ticks - SendEndTime.Ticks).TotalMilliseconds : 0;
            }
        }
        /// <summary>
        /// 응답시간, 요청이 없을 경우 0
        /// </summary>
        public double ReceiveElapsedTime
        {
            get
            {
                return this.HasRequest ? ReceiveEndTime.Subtract(ReceiveStartTime).TotalMilliseconds : 0;
            }
        }
        /// <summary>
        /// 송신에서 응답까지의 시간, 요청이 없을 경우 0
        /// </summary>
        public double TotalElapsedTime
        {
            get
            {
                // For example, a send started at 10:00:00.000 and a receive ended at 10:00:00.250
                // give 250.
                return this.HasRequest ? ReceiveEndTime.Subtract(SendStartTime).TotalMilliseconds : 0;
            }
        }
        /// <summary>
        /// 통신 대상의 Window Handle
        /// </summary>
        public IntPtr WindowHandle { get; private set; }

        public string SendData { get; private set; }
        public string ReceiveData { get; private set; }

        /// <summary>
        /// 수신된 Command 정보로 WMCommandInfo를 생성하는 생성자
        /// </summary>
        /// <param name="recvEventArgs">수신된 Command 정보</param>
        public WMCommandInfoEventArgs(WMCommandEventArgs recvEventArgs)
        {
            // Built from a received message alone, so the send side is empty and its times are
            // MinValue.
            this.SendHeader = null;
            this.SendStartTime = DateTime.MinValue;
            this.SendEndTime = DateTime.MinValue;

            this.SetReceive(recvEventArgs);
        }

        /// <summary>
        /// 전송/수신된 Command 정보로 WMCommandInfo를 생성하는 생성자
        /// </summary>
        /// <param name="sendCommand">전송된 Command 정보</param>
        /// <param name="recvEventArgs">수신된 Command 정보</param>
        public WMCommandInfoEventArgs(WMCommand sendCommand, WMCommandEventArgs recvEventArgs)
        {
            // Send details are copied only when the received message is a response; otherwise they
            // keep their default values.
            if (recvEventArgs.IsResponse)
            {
                this.SendHeader = sendCommand.Header;
                this.SendStartTime = sendCommand.StartTime;
                this.SendEndTime = sendCommand.EndTime;
            }
            this.SetReceive(recvEventArgs);
        }

        private void SetReceive(WMCommandEventArgs e)
        {
            this.ReceiveHeader = e.Header;
            this.ReceiveStartTime = e.StartTime;
            this.ReceiveEndTime = e.EndTime;
            this.WindowHandle = e.WindowHandle;
            this.ReceiveData = e.Data;
        }
    }
}
