/*
 * Pairs a WM header with a string payload and the object that owns it, and records send start and
 * end times for ElapsedTime. GetData builds the text to send by putting the header's text in front
 * of the payload.
 */
using System;

namespace Dorverix.CafeMessenger.Core.Commands
{
    public class WMCommand
    {
        #region Events

        public event EventHandler SendCompleted;

        #endregion

        #region Local Variables

        /// <summary> 명령 헤더 </summary>
        private IWMCommandHeader _header;

        #endregion

        #region Properties

        public object Owner { get; private set; }
        /// <summary> 헤더 명령 </summary>
        public IWMCommandHeader Header { get { return _header; } }
        /// <summary> 전송시작시간 </summary>
        public DateTime StartTime { get; set; }
        /// <summary> 전송종료시간 </summary>
        public DateTime EndTime { get; set; }
        /// <summary> 응답시간(밀리초) </summary>
        public double ElapsedTime
        {
            get
            {
                // Both times default to MinValue until set, so an unset pair gives 0. A start that
                // is set without an end gives a negative value.
                return EndTime.Subtract(StartTime).TotalMilliseconds;
            }
        }
        /// <summary> 요청명령 </summary>
        public bool IsRequestCommand
        {
            get
            {
                // This compares the whole type for equality, not bit by bit as
                // CommandCoreEventArgs does, and it needs a non-null header.
                return (_header.CommandType == WMCommandType.Request);
            }
        }
        /// <summary> 응답명령 </summary>
        public bool IsResponseCommand
        {
            get
            {
                return (_header.CommandType == WMCommandType.Response);
            }
        }
        /// <summary> 명령 데이터 </summary>
        public string Data { get; private set; }

        public string UniqueID 
        {
            get
            {
                // This returns null for a missing header instead of throwing.
                if (_header == null)
                {
                    return null;
                }

                return _header.UniqueId;
            }
        }
        #endregion

        #region Constructor

        public WMCommand(object owner, IWMCommandHeader header, string data)
        {
            Owner = owner;
            _header = header;
            Data = data;
        }

        #endregion

        #region Destructor

        ~WMCommand()
        {
            // The finalizer drops all subscribers to SendCompleted.
            SendCompleted = null;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// 메시지 데이터 생성
        /// </summary>
        public string GetData()
        {
            // A header is required here. A null Data adds nothing, so only the header text is
            // returned.
            return _header.GetData() + Data;
        }

        #endregion
    }
}
