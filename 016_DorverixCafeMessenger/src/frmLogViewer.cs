using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 개발 도구: 명령 로그 창. 연결된 네트워크 클라이언트의 연결, 끊김, 연결 실패와 보내고 받은 명령을
    /// 시간 순으로 보여 주고, 고른 줄의 헤더와 본문을 아래에 보여 준다. 닫으면 숨기만 하므로 다시 띄울 수 있다.
    /// </summary>
    internal class frmLogViewer : Form
    {
        /// <summary>
        /// Older lines are dropped beyond this count, so a long session does not grow the list
        /// without bound.
        /// </summary>
        private const int MaxLines = 3000;

        private IContainer components = null;
        private SplitContainer split;
        private ListView lstLog;
        private TextBox txtDetail;
        private Panel pnlTop;
        private Button btnClear;
        private CheckBox chkAutoScroll;

        public frmLogViewer()
        {
            InitializeComponent();

            this.lstLog.Columns.Add("time", "Time", 90);
            this.lstLog.Columns.Add("kind", "Kind", 60);
            this.lstLog.Columns.Add("client", "Client", 90);
            this.lstLog.Columns.Add("command", "Command", 330);
            this.lstLog.Columns.Add("size", "Size", 60, HorizontalAlignment.Right, -1);
            this.lstLog.Columns.Add("elapsed", "ms", 60, HorizontalAlignment.Right, -1);

            this.lstLog.SelectedIndexChanged += this.LogSelectedIndexChanged;
            this.btnClear.Click += (sender, e) =>
            {
                this.lstLog.Items.Clear();
                this.txtDetail.Clear();
            };
        }

        #region Client events

        /// <summary>
        /// 클라이언트의 연결과 명령 이벤트를 이 창에 잇는다.
        /// </summary>
        public void NetworkClientEventHandlerAdd(ICommandClient client)
        {
            if (client == null)
                return;

            client.Connected += this.ClientConnected;
            client.Disconnected += this.ClientDisconnected;
            client.ConnectFailure += this.ClientConnectFailure;
            client.CommandSended += this.ClientCommandSended;
            client.CommandReceived += this.ClientCommandReceived;
            client.CommandSendFailure += this.ClientCommandSendFailure;
        }

        /// <summary>
        /// 클라이언트에서 이 창의 처리기를 뗀다.
        /// </summary>
        public void NetworkClientEventHandlerRemove(ICommandClient client)
        {
            if (client == null)
                return;

            client.Connected -= this.ClientConnected;
            client.Disconnected -= this.ClientDisconnected;
            client.ConnectFailure -= this.ClientConnectFailure;
            client.CommandSended -= this.ClientCommandSended;
            client.CommandReceived -= this.ClientCommandReceived;
            client.CommandSendFailure -= this.ClientCommandSendFailure;
        }

        private static string ClientName(object sender)
        {
            ICommandClient client = sender as ICommandClient;
            return client == null ? string.Empty : client.Name;
        }

        private void ClientConnected(object sender, EventArgs e)
        {
            this.AddLine("Status", ClientName(sender), "Connected", null);
        }

        private void ClientDisconnected(object sender, EventArgs e)
        {
            this.AddLine("Status", ClientName(sender), "Disconnected", null);
        }

        private void ClientConnectFailure(object sender, ErrorEventArgs e)
        {
            this.AddLine("Error", ClientName(sender), "Connect failure: " + e.Message, e.Exception == null ? null : e.Exception.ToString());
        }

        private void ClientCommandSended(object sender, CommandCoreEventArgs e)
        {
            this.AddCommandLine("Send", sender, e);
        }

        private void ClientCommandReceived(object sender, CommandCoreEventArgs e)
        {
            this.AddCommandLine("Recv", sender, e);
        }

        private void ClientCommandSendFailure(object sender, CommandErrorEventArgs e)
        {
            string error = e.Error == null ? string.Empty : e.Error.Message;
            this.AddCommandLine("Error", sender, e, "Send failure: " + error);
        }

        #endregion

        private void AddCommandLine(string kind, object sender, CommandCoreEventArgs e, string prefix = null)
        {
            string header = e.Header == null ? string.Empty : e.Header.ToLogString(true);
            string data = e.Data ?? (e.ObjectData == null ? null : e.ObjectData.ToString());
            double elapsed = e.ElapsedTime;

            this.AddLine(kind, ClientName(sender), prefix == null ? header : prefix + " " + header, data,
                e.Size, elapsed > 0 && elapsed < TimeSpan.FromDays(1).TotalMilliseconds ? elapsed : (double?)null);
        }

        /// <summary>
        /// Client events arrive on network threads, so the line is posted to the window's thread
        /// once its handle exists.
        /// </summary>
        private void AddLine(string kind, string client, string text, string detail, long size = 0, double? elapsed = null)
        {
            DateTime time = DateTime.Now;
            MethodInvoker add = delegate
            {
                ListViewItem item = new ListViewItem(new string[] {
                    time.ToString("HH:mm:ss.fff"),
                    kind,
                    client,
                    text,
                    size > 0 ? size.ToString() : string.Empty,
                    elapsed.HasValue ? elapsed.Value.ToString("0") : string.Empty
                });
                item.Tag = string.IsNullOrEmpty(detail) ? text : text + Environment.NewLine + Environment.NewLine + detail;
                if (kind == "Error")
                    item.ForeColor = Color.Red;

                this.lstLog.BeginUpdate();
                this.lstLog.Items.Add(item);
                while (this.lstLog.Items.Count > MaxLines)
                    this.lstLog.Items.RemoveAt(0);
                this.lstLog.EndUpdate();

                if (this.chkAutoScroll.Checked)
                    item.EnsureVisible();
            };

            if (this.IsDisposed)
                return;

            if (this.IsHandleCreated)
                this.BeginInvoke(add);
            else
                add();
        }

        private void LogSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstLog.SelectedItems.Count == 0)
                return;

            this.txtDetail.Text = this.lstLog.SelectedItems[0].Tag as string;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The viewer lives as long as the messenger; closing it only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }

            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.split = new SplitContainer();
            this.lstLog = new ListView();
            this.txtDetail = new TextBox();
            this.pnlTop = new Panel();
            this.btnClear = new Button();
            this.chkAutoScroll = new CheckBox();
            ((ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // split
            // 
            this.split.Dock = DockStyle.Fill;
            this.split.Name = "split";
            this.split.Orientation = Orientation.Horizontal;
            this.split.Panel1.Controls.Add(this.lstLog);
            this.split.Panel2.Controls.Add(this.txtDetail);
            this.split.Size = new Size(760, 500);
            this.split.SplitterDistance = 330;
            this.split.TabIndex = 1;
            // 
            // lstLog
            // 
            this.lstLog.Dock = DockStyle.Fill;
            this.lstLog.FullRowSelect = true;
            this.lstLog.HideSelection = false;
            this.lstLog.MultiSelect = false;
            this.lstLog.Name = "lstLog";
            this.lstLog.TabIndex = 0;
            this.lstLog.UseCompatibleStateImageBehavior = false;
            this.lstLog.View = View.Details;
            // 
            // txtDetail
            // 
            this.txtDetail.Dock = DockStyle.Fill;
            this.txtDetail.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtDetail.Multiline = true;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Both;
            this.txtDetail.TabIndex = 0;
            this.txtDetail.WordWrap = false;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnClear);
            this.pnlTop.Controls.Add(this.chkAutoScroll);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(760, 32);
            this.pnlTop.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(6, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 24);
            this.btnClear.TabIndex = 0;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // chkAutoScroll
            // 
            this.chkAutoScroll.AutoSize = true;
            this.chkAutoScroll.Checked = true;
            this.chkAutoScroll.CheckState = CheckState.Checked;
            this.chkAutoScroll.Location = new Point(92, 8);
            this.chkAutoScroll.Name = "chkAutoScroll";
            this.chkAutoScroll.TabIndex = 1;
            this.chkAutoScroll.Text = "Auto scroll";
            this.chkAutoScroll.UseVisualStyleBackColor = true;
            // 
            // frmLogViewer
            // 
            this.ClientSize = new Size(760, 532);
            this.Controls.Add(this.split);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmLogViewer";
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Command Log";
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.Panel2.PerformLayout();
            ((ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
