/*
 * Base user control that holds a network client and gives derived controls a hook for wiring to
 * it. SetCommander passes any current client through ClearCommandEvent, stores the new one, then
 * calls the overridable InitilizeCommandEvent, whose base version only logs when no client is set.
 */
using System.Windows.Forms;
using CafeRemote.Core.Net;
using CafeRemote.Core.Data;
using CafeRemote.Core.Log;

namespace CafeRemote.Core.Controls
{
    public partial class CommandUserControlBase : UserControl
    {
        protected virtual NetClientBase Commander { get; set; }

        public CommandUserControlBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs at finalization; if no client was ever assigned, this only writes an error log.
        /// </summary>
        ~CommandUserControlBase()
        {
            this.ClearCommandEvent();
        }

        private void ClearCommandEvent()
        {
            if (this.Commander == null)
            {
                LogUtil.Error("[{0}.ClearCommandEvent] Commander is null!", Name);
            }
        }

        /// <summary> 
        /// 指派命令
        /// </summary>
        /// <param name="cmd"></param>
        public void SetCommander(NetClientBase cmd)
        {
            if (Commander != null)
            {
                this.ClearCommandEvent();
                this.Commander = null;
            }
            this.Commander = cmd;
            // Called after the assignment so overrides see the new client; passing null logs an
            // error here.
            this.InitilizeCommandEvent();
        }

        /// <summary>
        /// 當命令指定時 執行初始化命令
        /// </summary>
        protected virtual void InitilizeCommandEvent()
        {
            if (this.Commander == null)
            {
                LogUtil.Error("[{0}.InitilizeCommandEvent] Commander is null!", Name);
            }
        }
    }
}
