using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cafe.Lib.Logger.Info;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.Tools
{
    /// <summary>
    /// 디버그 로그 창. 프로그램 폴더의 Log 폴더에서 가장 최근 로그 파일의 끝부분을 읽어 보여 주고, 그 뒤로
    /// 쓰이는 디버그 로그(LogUtil.DLog)를 바로 덧붙인다. 수준(DEBUG/INFO/WARN/ERROR)으로 거를 수 있다.
    /// </summary>
    internal class frmDLogViewer : Form
    {
        /// <summary>
        /// LogUtil writes its files to this folder under the root path.
        /// </summary>
        private const string LogFolderName = "Log";

        /// <summary>
        /// Only the end of a large log file is loaded.
        /// </summary>
        private const int MaxFileLines = 5000;

        private static readonly string[] Levels = { "ALL", "DEBUG", "INFO", "WARN", "ERROR" };

        private IContainer components = null;
        private Panel pnlTop;
        private ComboBox cboLevel;
        private Button btnReload;
        private Button btnClear;
        private Label lblFile;
        private TextBox txtLog;

        private readonly List<string> _lines = new List<string>();

        public frmDLogViewer()
        {
            InitializeComponent();

            this.cboLevel.Items.AddRange(Levels);
            this.cboLevel.SelectedIndex = 0;

            this.cboLevel.SelectedIndexChanged += (sender, e) => this.ShowLines();
            this.btnReload.Click += (sender, e) => this.LoadLogFile();
            this.btnClear.Click += (sender, e) =>
            {
                this._lines.Clear();
                this.txtLog.Clear();
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.LoadLogFile();
            LogUtil.DLog.LogWrited += this.LogWrited;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            LogUtil.DLog.LogWrited -= this.LogWrited;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Reads the newest log file of LogUtil, shared, since the logger keeps it open for writing.
        /// </summary>
        private void LoadLogFile()
        {
            this._lines.Clear();

            DirectoryInfo folder = new DirectoryInfo(Path.Combine(CoreUtils.RootPath, LogFolderName));
            FileInfo newest = null;
            if (folder.Exists)
            {
                // The parts' own logs (ClientCore_..., Core_...) share the folder; only the messenger's is read.
                foreach (FileInfo file in folder.GetFiles(LogUtil.LogName + "_*.log"))
                {
                    if (newest == null || file.LastWriteTime > newest.LastWriteTime)
                        newest = file;
                }
            }

            if (newest != null)
            {
                this.lblFile.Text = newest.FullName;
                try
                {
                    using (FileStream fs = newest.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            this._lines.Add(line);
                        }
                    }
                }
                catch (IOException ex)
                {
                    this._lines.Add(ex.Message);
                }

                if (this._lines.Count > MaxFileLines)
                    this._lines.RemoveRange(0, this._lines.Count - MaxFileLines);
            }
            else
            {
                this.lblFile.Text = folder.FullName;
            }

            this.ShowLines();
        }

        private bool Matches(string line)
        {
            // Lines are written as "[time] ##LEVEL##  message"; continuation lines of a message
            // carry no level and are shown with every filter.
            if (this.cboLevel.SelectedIndex <= 0 || line.IndexOf("##", StringComparison.Ordinal) < 0)
                return true;

            return line.IndexOf("##" + Levels[this.cboLevel.SelectedIndex] + "##", StringComparison.Ordinal) >= 0;
        }

        private void ShowLines()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in this._lines)
            {
                if (this.Matches(line))
                    sb.AppendLine(line);
            }

            this.txtLog.Text = sb.ToString();
            this.txtLog.SelectionStart = this.txtLog.TextLength;
            this.txtLog.ScrollToCaret();
        }

        /// <summary>
        /// Raised on whichever thread wrote the log, so the line is posted to the window's thread.
        /// </summary>
        private void LogWrited(LogMsg log)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
                return;

            string text = log.ToString();
            this.BeginInvoke(new MethodInvoker(() =>
            {
                foreach (string line in text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
                {
                    this._lines.Add(line);
                    if (this.Matches(line))
                        this.txtLog.AppendText(line + Environment.NewLine);
                }
            }));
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
            this.pnlTop = new Panel();
            this.cboLevel = new ComboBox();
            this.btnReload = new Button();
            this.btnClear = new Button();
            this.lblFile = new Label();
            this.txtLog = new TextBox();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.cboLevel);
            this.pnlTop.Controls.Add(this.btnReload);
            this.pnlTop.Controls.Add(this.btnClear);
            this.pnlTop.Controls.Add(this.lblFile);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(800, 32);
            this.pnlTop.TabIndex = 0;
            // 
            // cboLevel
            // 
            this.cboLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLevel.Location = new Point(6, 5);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new Size(90, 20);
            this.cboLevel.TabIndex = 0;
            // 
            // btnReload
            // 
            this.btnReload.Location = new Point(102, 4);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new Size(75, 24);
            this.btnReload.TabIndex = 1;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(182, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 24);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // lblFile
            // 
            this.lblFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new Point(264, 8);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new Size(530, 18);
            this.lblFile.TabIndex = 3;
            // 
            // txtLog
            // 
            this.txtLog.Dock = DockStyle.Fill;
            this.txtLog.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtLog.MaxLength = 0;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Both;
            this.txtLog.TabIndex = 1;
            this.txtLog.WordWrap = false;
            // 
            // frmDLogViewer
            // 
            this.ClientSize = new Size(800, 560);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmDLogViewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Debug Log";
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
