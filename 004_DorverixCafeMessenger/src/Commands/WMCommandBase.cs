using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// The demand applies to every caller of this type because it subclasses NativeWindow and calls
    /// into unmanaged code through SendMessage and Marshal.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public abstract class WMCommandBase : NativeWindow
    {
        /// <summary>
        /// Windows copy-data message id; the receiver gets a pointer to a COPYDATASTRUCT in lParam
        /// and must copy the bytes before returning.
        /// </summary>
        const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Field order and types must match the native COPYDATASTRUCT layout, since it is
        /// marshalled to and from unmanaged memory as is.
        /// </summary>
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        #region Source

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern uint SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion

        /// <summary>
        /// Window Message를 통해 Command를 보낸 경우, 
        /// CommandSended Event Method에서 Encoding을 "ansi"로 할것인지 "Unicode"로 할것인지를 파악하여
        /// 전송하도록 설정한다.
        /// </summary>
        public const string AnsiEncoding = "ansi";
        public const string UnicodeEncoding = "unicode";

        /// <summary>
        /// Sending and receiving both compare against this value case-insensitively; any other text
        /// makes receive drop the message and send post an empty payload.
        /// </summary>
        private string _encoding = AnsiEncoding;

        /// <summary>
        /// Command를 보낼 경우의 EventHandler를 나타낸다.
        /// </summary>
        public event EventHandler<WMCommandEventArgs> CommandSended;
        /// <summary>
        /// Command를 전송/수신할 경우에 수행할 작업을 포함하고 있다.
        /// </summary>
        public event EventHandler<WMCommandInfoEventArgs> CommandReceivedInfo;
        /// <summary>
        /// 대상 Object를 식별하는 문자열값을 가져오거나 설정한다.
        /// </summary>
        public string Name { get; set; }

        protected Dictionary<string, WMCommand> CommandList
        {
            get
            {
                return _commandList;
            }
        }

        public IntPtr HWND { get; set; }
        public string WMEncoding { get { return _encoding; } set { _encoding = value; } }

        Control _parent;
        Dictionary<string, WMCommand> _commandList;

        /// <summary>
        /// The parent's window handle is assigned here if it already exists; otherwise it is hooked
        /// when the parent creates it, so messages arrive only while the parent has a live handle.
        /// </summary>
        public WMCommandBase(Control parent)
        {
            this._commandList = new Dictionary<string, WMCommand>();

            parent.HandleCreated += new EventHandler(OnHandleCreated);
            parent.HandleDestroyed += new EventHandler(OnHandleDestroyed);
            if (parent.IsHandleCreated) this.AssignHandle(parent.Handle);

            _parent = parent;
        }

        /// <summary>
        /// Message를 처리하기 위한 이벤트 Method이다.
        /// </summary>
        /// <param name="sender">핸들을 생성한 Control을 담고 있다.</param>
        /// <param name="e">이벤트 파라메터이다.(empty)</param>
        void OnHandleCreated(object sender, EventArgs e)
        {
            // Subclasses the parent's window so that WndProc here sees its messages, including
            // WM_COPYDATA.
            this.AssignHandle(((Control)sender).Handle);
        }

        void OnHandleDestroyed(object sender, EventArgs e)
        {
            // Releasing on destroy keeps this NativeWindow from holding a handle Windows has
            // already freed; a later re-creation assigns the new one.
            this.ReleaseHandle();
        }

        /// <summary>
        /// 명령어를 W.M으로 수신하였고, 처리하기 위한 수행 Method이다.
        /// </summary>
        /// <param name="m">수신된 Message 정보를 담고 있다.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // The message is still passed on to the base afterward, so other handlers of the
            // parent window see copy-data as well.
            if (m.Msg == WM_COPYDATA)
            {
                InternalCommandReceived(ref m);
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// W.M으로 수신된 Command를 해석하여 처리한다.
        /// </summary>
        /// <param name="m"></param>
        private void InternalCommandReceived(ref Message m)
        {
            // Every message starts with a fixed 23-character header; anything shorter is ignored
            // and the rest is the command body.
            int HEADER_LEN = 23;
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));

            // An empty or null payload is ignored rather than copied.
            if (cds.cbData <= 0 || cds.lpData == IntPtr.Zero) return;

            // The bytes are copied out at once because lpData belongs to the sender and is valid
            // only during this message.
            byte[] buffer = new byte[cds.cbData];
            Marshal.Copy(cds.lpData, buffer, 0, cds.cbData);

            char[] chars = null;
            // Ansi uses the system code page, so both programs must share it; Unicode payloads are
            // decoded as UTF-16 little-endian.
            if (string.Compare(WMEncoding, AnsiEncoding, true) == 0)
            {
                chars = Encoding.Default.GetChars(buffer);
            }
            else if (string.Compare(WMEncoding, UnicodeEncoding, true) == 0)
            {
                chars = Encoding.Unicode.GetChars(buffer);
            }
            if (chars == null) return;
            string data = new string(chars);
            // The header length is counted in characters after decoding, so a Unicode payload
            // needs 46 bytes for the same 23-character header.
            if (!string.IsNullOrEmpty(data) && data.Length >= HEADER_LEN)
            {
                var header = new WMCommandHeaderVer1();

                header.SetData(data.Substring(0, HEADER_LEN));

                // Exactly 23 characters yields an empty body rather than a Substring call.
                string commandData = data.Length == HEADER_LEN ? string.Empty : data.Substring(HEADER_LEN, data.Length - HEADER_LEN);

                // Start and end are both the receipt time, so ReceiveElapsedTime for an incoming
                // message is zero.
                var eventArgs = new WMCommandEventArgs(header, commandData, DateTime.Now, DateTime.Now);
                // wParam carries the sender's window handle, which SendCommand also fills with the
                // parent's handle.
                eventArgs.WindowHandle = m.WParam;
                WMCommandInfoEventArgs infoEventArgs = null;
                // Info arguments are built only when someone listens, and are raised before the
                // subclass handles the command.
                if (CommandReceivedInfo != null)
                {
                    infoEventArgs = new WMCommandInfoEventArgs(eventArgs);
                    OnCommandReceviedInfo(infoEventArgs);
                }
                var args = new InternalCommandEventArgs(eventArgs);
                CommandReceived(args);
                // Incoming requests are kept by unique id until a response with that id is sent
                // back.
                if (args.IsRequest)
                {
                    this.CommandAdd(new WMCommand(null, header, commandData));
                }
            }
        }

        /// <summary>
        /// Request Command를 관리하는 List에 Command 정보를 추가한다.
        /// </summary>
        /// <param name="command">추가할 WMCommand 정보를 담고 있다.</param>
        protected void CommandAdd(WMCommand command)
        {
            // Indexer assignment replaces an entry with the same id instead of throwing on
            // duplicates.
            if (this._commandList != null) this._commandList[command.UniqueID] = command;
        }

        /// <summary>
        /// Request Command를 관리하는 List에 Command 정보를 삭제한다.
        /// </summary>
        /// <param name="command">삭제할 WMCommand 정보를 담고 있다. 이때 UniqueID만 사용한다.</param>
        protected void CommandRemove(WMCommand command)
        {
            this.CommandRemove(command.UniqueID);
        }

        protected void CommandRemove(string uniqueId)
        {
            if (this._commandList != null) this._commandList.Remove(uniqueId);
        }
        /// <summary>
        /// Request Command를 관리하는 List에 해당 Command 정보를 가져온다.
        /// </summary>
        /// <param name="uniqueId">UniqueID 정보를 담고 있다.</param>
        /// <returns>해당 Command 정보를 반환한다.</returns>
        protected WMCommand GetCommandItem(string uniqueId)
        {
            // Returns null for an unknown id instead of throwing.
            if (this._commandList.ContainsKey(uniqueId))
            {
                return this._commandList[uniqueId];
            }
            return null;
        }

        /// <summary>
        /// 정해진 Command를 W.M을 통해 전송한다. 이때 WindowHandle은 현재 Source로 설정된다.
        /// </summary>
        /// <param name="command"></param>
        public void SendCommand(WMCommand command)
        {
            // The data is sent as a string; its byte length, not character length, goes into
            // cbData, so a multi-byte ANSI text has more bytes than characters.
            string commandData = command.GetData();

            COPYDATASTRUCT cds = new COPYDATASTRUCT();

            if (string.Compare(WMEncoding, AnsiEncoding, true) == 0)
            {
                // The ANSI byte count leaves out the terminating null that StringToCoTaskMemAnsi
                // appends, so the receiver sees only the text.
                cds.cbData = Encoding.Default.GetByteCount(commandData);
                cds.lpData = Marshal.StringToCoTaskMemAnsi(commandData);
            }
            else if (string.Compare(WMEncoding, UnicodeEncoding, true) == 0)
            {
                cds.cbData = Encoding.Unicode.GetByteCount(commandData);
                cds.lpData = Marshal.StringToCoTaskMemUni(commandData);
            }

            // The structure itself must live in unmanaged memory because lParam has to point to it
            // across the process boundary.
            IntPtr ptrCopyData = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, ptrCopyData, true);

            // SendMessage blocks until the target window has processed the message, so the buffers
            // can be freed afterwards.
            uint ret = SendMessage(HWND, WM_COPYDATA, _parent.Handle, ptrCopyData);

            // Sending a response completes the matching request, so it is removed from the pending
            // list.
            if (command.IsResponseCommand)
            {
                CommandRemove(command.UniqueID);
            }

            if (CommandSended != null) CommandSended(this, new WMCommandEventArgs(command.Header, command.Data));

            // Both buffers come from CoTaskMem allocations above and are freed with the matching
            // call.
            Marshal.FreeCoTaskMem(cds.lpData);
            Marshal.FreeCoTaskMem(ptrCopyData);
        }

        /// <summary>
        /// Command 통신이 수행된 후 Command 정보를 처리한다.
        /// </summary>
        /// <param name="e">Command 정보를 담고 있다.</param>
        protected virtual void OnCommandReceviedInfo(WMCommandInfoEventArgs e)
        {
            if (CommandReceivedInfo != null) CommandReceivedInfo(this, e);
        }

        /// <summary>
        /// Command 수신 후에 이 Method로 처리 로직을 수행시킨다.
        /// </summary>
        /// <param name="e">수신된 Command 정보를 담고 있다.</param>
        protected abstract void CommandReceived(InternalCommandEventArgs e);

        /// <summary>
        /// 구성된 프로그램에서 예외가 발생하였을 경우 호출된다. 현재는 아무 작업도 하지 않는다.
        /// </summary>
        /// <param name="e">예외 정보를 포함하는 정보이다.</param>
        protected void WriteErrorLog(ErrorEventArgs e)
        {
        }

        /// <summary>
        /// Helper base for per-command handlers; sending and error logging are forwarded to the
        /// owning manager.
        /// </summary>
        protected abstract class Base
        {
            public WMCommandBase Manager { get { return _owner; } }
            WMCommandBase _owner;

            public Base(WMCommandBase manager)
            {
                _owner = manager;
            }

            /// <summary>
            /// 정해진 Command를 W.M을 통해 전송한다. 이때 WindowHandle은 현재 Source로 설정된다.
            /// </summary>
            /// <param name="command"></param>
            protected virtual void SendCommand(WMCommand command)
            {
                _owner.SendCommand(command);
            }

            /// <summary>
            /// 전송 Command Header 정보를 생성한다.
            /// </summary>
            /// <param name="cmdType">
            ///요청된 상태인지를 인지한다.
            /// </param>
            /// <param name="cmdCode">각각의 Command를 구분할 수 있도록 Command Code 값을 담고 있다.</param>
            /// <param name="cmdDataType">
            ///Data의 종류를 인지한다.
            /// </param>
            /// <returns>생성된 Header정보를 리턴한다.</returns>
            internal protected static WMCommandHeaderVer1 CreateHeader(WMCommandType cmdType, byte cmdCode, WMCommandDataType cmdDataType)
            {
                // Each new header gets a fresh unique id, which is the key used to match responses
                // to requests.
                var ret = new WMCommandHeaderVer1
                {
                    CommandType = cmdType,
                    CommandCode = cmdCode,
                    CommandDataType = cmdDataType,
                    UniqueId = WMCommandHeaderVer1.GetUniqueID()
                };
                return ret;
            }
            /// <summary>
            /// Command가 수신 또는 전송되었을 경우 Command를 처리하는 부분에서 Exception-Log기록 Method...
            /// </summary>
            /// <param name="e">Exception 정보를 포함하고 있다.</param>
            protected virtual void WriteErrorLog(Dorverix.CafeMessenger.Core.ErrorEventArgs e)
            {
                Manager.WriteErrorLog(e);
            }

            /// <summary>
            /// 수신된 Command를 처리하는 로직을 수행한다.
            /// </summary>
            /// <param name="e"></param>
            internal protected abstract void ReceiveCommand(WMCommandBase.InternalCommandEventArgs e);
        }

        protected class InternalCommandEventArgs : WMCommandEventArgs
        {
            /// <summary>
            /// 내부 Command 이벤트가 처리되었는지를 확인한다.
            /// </summary>
            public bool Handled { get; set; }

            public InternalCommandEventArgs(WMCommandEventArgs e)
                : base(e.Header, e.Data, e.StartTime, e.EndTime)
            {
                this.WindowHandle = e.WindowHandle;
            }
            public InternalCommandEventArgs(WMCommandEventArgs e, DateTime startTime, DateTime endTime) : base(e.Header, e.Data, startTime, endTime)
            {
                this.WindowHandle = e.WindowHandle;
            }
            public InternalCommandEventArgs()
            {
            }
            public InternalCommandEventArgs(IWMCommandHeader header, string data)
                : base(header, data)
            {
            }

            public InternalCommandEventArgs(IWMCommandHeader header, string data, DateTime startTime, DateTime endTime) : base(header, data, startTime, endTime)
            {
            }
        }
    }
}
