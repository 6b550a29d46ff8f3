/*
 * Adapts the command base for agent use: the inner base runs received commands asynchronously by
 * calling ReceiveCommand through a delegate's BeginInvoke, and its header factory forwards to the
 * parent base.
 */
using H = Dorverix.CafeMessenger.Core.Commands.Headers;
using W = Dorverix.CafeMessenger.Core.Commands;
using System.Windows.Forms;


namespace Dorverix.CafeMessenger.Commands
{
    public abstract class AgentCommandBase : WMCommandBase
    {
        public AgentCommandBase(Control parent)
            : base(parent)
        {
        }
        protected abstract class Base : WMCommandBase.Base
        {
            public Base(WMCommandBase manager) : base(manager) { }
            internal void InternalReceiveCommand(InternalCommandEventArgs e)
            {
                Caller caller = new Caller(ReceiveCommand);
                // BeginInvoke runs ReceiveCommand on a thread-pool thread, so this method returns
                // without waiting for the command to finish.
                caller.BeginInvoke(e, null, null);
            }
            /// <summary>
            /// Hides the parent's CreateHeader with new, but passes the arguments through
            /// unchanged.
            /// </summary>
            protected internal static new H.WMCommandHeaderVer1 CreateHeader(W.WMCommandType cmdType, byte cmdCode,
                W.WMCommandDataType cmdDataType)
            {
                return WMCommandBase.Base.CreateHeader(cmdType, cmdCode, cmdDataType);
            }
            private delegate void Caller(InternalCommandEventArgs e);
        }
    }
}
