/*
 * A dialog for choosing which items appear as columns and in what order. LoadViewItem builds one
 * check box per catalog entry. Checking a box adds a column to lstColumn and unchecking removes
 * it, so lstColumn always mirrors the selection. OK joins the column names into the
 * comma-separated CustomViewItem. A changed value is reparsed into _currViewItemList, the boxes
 * are rechecked in that order, and CustomViewItemChanged is raised. Changing SizeMode refonts
 * every control and rebuilds the columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
	internal sealed class CustomViewItemForm : XtraForm, ISilverMode
	{
		public CustomViewItemForm()
		{
			this.InitializeComponent();
			base.SuspendLayout();
			this.lblInfo.Text = Localizer.GetString(StringID.Frm_CustViewItem_Info);
			this.grpViewItems.Text = Localizer.GetString(StringID.Frm_CustViewItem_Items);
			this.lblSelectedItems.Text = Localizer.GetString(StringID.Frm_CustViewItem_SelectedItems);
			this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);
			this.btnOk.Text = Localizer.GetString(StringID.Frm_Button_Ok);
			base.Text = Localizer.GetString(StringID.Frm_CustViewItem_Cap);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// Loading comes before ResetControlLayout so the new check boxes also receive the
			// layout font.
			this.LoadViewItem();
			this.ResetControlLayout();
			base.ResumeLayout();
		}

		public event EventHandler CustomViewItemChanged;

		public event EventHandler SizeModeChanged;

		[DefaultValue("name,dept,team")]
		[Description("사용자 지정 보기 항목을 가져오거나 설정합니다.")]
		public string CustomViewItem
		{
			get
			{
				return this._viewItem;
			}
			set
			{
				// Assigning an equal string raises nothing and leaves the check boxes and columns
				// as they are.
				if (this._viewItem != value)
				{
					this._viewItem = value;
					this.OnCustomViewItemChanged();
				}
			}
		}

		public List<string> CurrentViewItemList
		{
			get
			{
				// The list is rebuilt here only when _viewItemList is null, and the constructor's
				// LoadViewItem call sets that field.
				if (this._viewItemList == null)
				{
					this._currViewItemList = new List<string>();
					this.CreateCurrentViewItemList();
				}
				return this._currViewItemList;
			}
		}

		[Description("현재 크기 모드를 가져오거나 설정합니다.")]
		[DefaultValue(typeof(SizeMode), "Normal")]
		public SizeMode SizeMode
		{
			get
			{
				return this._sizeMode;
			}
			set
			{
				if (this._sizeMode != value)
				{
					this._sizeMode = value;
					this.OnSizeModeChanged(EventArgs.Empty);
				}
			}
		}

		internal bool IsSilver
		{
			get
			{
				return this.SizeMode == SizeMode.Silver;
			}
		}

		private void LoadViewItem()
		{
			if (this._viewItemList == null)
			{
				this._viewItemList = new List<ViewTypeInfo>();
			}
			else
			{
				this._viewItemList.Clear();
			}
			// The field is written directly rather than through the property, so loading raises no
			// CustomViewItemChanged.
			this._viewItem = Localizer.GetString(StringID.DefaultViewItem);
			this._viewItemList.AddRange(ClientUtils.CustomViewItemList);
			if (this._currViewItemList == null)
			{
				this._currViewItemList = new List<string>();
				this.CreateCurrentViewItemList();
			}
			this.flowLayoutItems.Controls.Clear();
			foreach (ViewTypeInfo viewTypeInfo in this._viewItemList)
			{
				CheckEdit checkEdit = new CheckEdit();
				checkEdit.Font = new Font(SkinUtil.DefaultFontName, UIUtils.GetFontSize(this.SizeMode), GraphicsUnit.Pixel);
				checkEdit.MinimumSize = new Size(50, 0);
				checkEdit.Name = string.Format("chkViewItem_{0}", viewTypeInfo.Name);
				checkEdit.Tag = viewTypeInfo;
				checkEdit.Text = viewTypeInfo.Caption;
				// The handler is attached before Checked is set, so each initially checked box
				// adds its column right away. These initial columns follow catalog order, not the
				// order in _viewItem.
				checkEdit.CheckedChanged += this.ViewItem_CheckedChanged;
				checkEdit.Checked = this._currViewItemList.Contains(viewTypeInfo.Name);
				this.flowLayoutItems.Controls.Add(checkEdit);
			}
		}

		/// <summary>
		/// Unchecking every box removes all columns. Rechecking in _currViewItemList order then
		/// re-adds them in that order, so the column order matches the saved string. Names with no
		/// matching box are skipped.
		/// </summary>
		private void ResetViewItemChecked()
		{
			foreach (Control control in this.flowLayoutItems.Controls)
			{
				CheckEdit checkEdit = control as CheckEdit;
				if (checkEdit != null)
				{
					checkEdit.Checked = false;
				}
			}
			foreach (string text in this._currViewItemList)
			{
				string key = string.Format("chkViewItem_{0}", text);
				if (this.flowLayoutItems.Controls.ContainsKey(key))
				{
					CheckEdit checkEdit2 = this.flowLayoutItems.Controls[key] as CheckEdit;
					if (checkEdit2 != null)
					{
						checkEdit2.Checked = true;
					}
				}
			}
		}

		private void ViewItem_CheckedChanged(object sender, EventArgs e)
		{
			CheckEdit checkEdit = sender as CheckEdit;
			if (checkEdit == null)
			{
				return;
			}
			ViewTypeInfo viewTypeInfo = checkEdit.Tag as ViewTypeInfo;
			if (viewTypeInfo == null)
			{
				return;
			}
			if (checkEdit.Checked)
			{
				Graphics graphics = base.CreateGraphics();
				try
				{
					// The width is the caption width, floored at 30, plus 10: a caption measuring
					// 24 gives 40, and one measuring 52 gives 62.
					int num = Math.Max((int)graphics.MeasureString(viewTypeInfo.Caption, this.lstColumn.Font).Width, 30);
					SmartColumnHeader smartColumnHeader = new SmartColumnHeader();
					smartColumnHeader.Name = viewTypeInfo.Name;
					smartColumnHeader.Text = viewTypeInfo.Caption;
					smartColumnHeader.Width = num + 10;
					// Fixed columns use the width measured here.
					smartColumnHeader.Fixed = true;
					this.lstColumn.Columns.Add(smartColumnHeader);
				}
				finally
				{
					if (graphics != null)
					{
						graphics.Dispose();
					}
				}
			}
			else if (this.lstColumn.Columns.ContainsKey(viewTypeInfo.Name))
			{
				this.lstColumn.Columns.RemoveByKey(viewTypeInfo.Name);
			}
		}

		/// <summary>
		/// Appends without clearing, so callers start from an empty list. For example, "name,
		/// dept,,team " yields name, dept, team. Empty pieces are skipped, but duplicates are kept.
		/// </summary>
		private void CreateCurrentViewItemList()
		{
			string[] array = this._viewItem.Split(new char[]
			{
				','
			}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string text in array)
			{
				if (!string.IsNullOrEmpty(text.Trim()))
				{
					this._currViewItemList.Add(text.Trim());
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// With no columns the dialog shows a notice and stays open, because no DialogResult is
			// set.
			if (this.lstColumn.Columns.Count == 0)
			{
				XtraMessageBox.Show(Localizer.GetString(StringID.Frm_CustViewItem_ItemEmpty), string.Format("{0} - {1}", base.Text, Localizer.GetString(StringID.Frm_Txt_Information)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			List<string> list = new List<string>();
			foreach (SmartColumnHeader smartColumnHeader in this.lstColumn.Columns)
			{
				list.Add(smartColumnHeader.Name);
			}
			// Column names are read in the current column order, so a reordered list yields a new
			// string. The setter then rebuilds the columns in that same order.
			this.CustomViewItem = string.Join(",", list.ToArray());
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void OnCustomViewItemChanged()
		{
			// The list is cleared first because CreateCurrentViewItemList only appends.
			this._currViewItemList.Clear();
			this.CreateCurrentViewItemList();
			this.ResetViewItemChecked();
			if (this.CustomViewItemChanged != null)
			{
				this.CustomViewItemChanged(this, EventArgs.Empty);
			}
		}

		private void OnSizeModeChanged(EventArgs e)
		{
			// Fonts are reset before the boxes are rechecked, so the rebuilt columns are measured
			// with lstColumn's new font.
			this.ResetControlLayout();
			this.ResetViewItemChecked();
			if (this.SizeModeChanged != null)
			{
				this.SizeModeChanged(this, e);
			}
		}

		private void ResetControlLayout()
		{
			float fontSize;
			// In the designer the Normal size is always used, whatever SizeMode holds.
			if (base.DesignMode)
			{
				fontSize = UIUtils.GetFontSize(SizeMode.Normal);
			}
			else
			{
				fontSize = UIUtils.GetFontSize(this.SizeMode);
			}
			string fontName = SkinUtil.DefaultFontName;
			this.Font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
			// One shared font, in pixel units, is applied to the labels, group, check boxes, list
			// and buttons.
			Font font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblInfo.Font = font;
			this.lblSelectedItems.Font = font;
			((XtraScrollableControl)this.grpViewItems).Appearance.Font = font;
			this.grpViewItems.AppearanceCaption.Font = font;
			foreach (Control control in this.flowLayoutItems.Controls)
			{
				control.Font = font;
			}
			this.lstColumn.Font = font;
			this.btnCancel.Font = font;
			this.btnOk.Font = font;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblInfo = new LabelControl();
			this.grpViewItems = new GroupControl();
			this.flowLayoutItems = new FlowLayoutPanel();
			this.btnOk = new SimpleButton();
			this.btnCancel = new SimpleButton();
			this.lstColumn = new SmartListBox();
			this.lblSelectedItems = new LabelControl();
			this.flowLayoutBody = new FlowLayoutPanel();
			this.flowLayoutButtons = new FlowLayoutPanel();
			((ISupportInitialize)this.grpViewItems).BeginInit();
			this.grpViewItems.SuspendLayout();
			this.flowLayoutBody.SuspendLayout();
			this.flowLayoutButtons.SuspendLayout();
			base.SuspendLayout();
			this.lblInfo.AllowHtmlString = true;
			this.lblInfo.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblInfo.Location = new Point(3, 3);
			this.lblInfo.Margin = new Padding(3, 3, 3, 10);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new Size(410, 30);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "대화 목록에서 보고 싶은 항목을 보기 항목에서 추가합니다.\r\n추가된 항목은 마우스 끌어다 놓기로 순서를 변경할 수 있습니다.";
			this.grpViewItems.AutoSize = true;
			this.grpViewItems.Controls.Add(this.flowLayoutItems);
			this.grpViewItems.Location = new Point(3, 46);
			this.grpViewItems.MinimumSize = new Size(410, 50);
			this.grpViewItems.Name = "grpViewItems";
			this.grpViewItems.Padding = new Padding(10, 5, 10, 10);
			this.grpViewItems.Size = new Size(410, 60);
			this.grpViewItems.TabIndex = 2;
			this.grpViewItems.Text = "보기 항목";
			this.flowLayoutItems.AutoSize = true;
			this.flowLayoutItems.Dock = DockStyle.Top;
			this.flowLayoutItems.Location = new Point(12, 28);
			this.flowLayoutItems.Margin = new Padding(3, 3, 3, 5);
			this.flowLayoutItems.MaximumSize = new Size(386, 0);
			this.flowLayoutItems.MinimumSize = new Size(0, 20);
			this.flowLayoutItems.Name = "flowLayoutItems";
			this.flowLayoutItems.Size = new Size(386, 20);
			this.flowLayoutItems.TabIndex = 0;
			this.btnOk.Location = new Point(261, 11);
			this.btnOk.MinimumSize = new Size(70, 23);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(70, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "확인";
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.Location = new Point(337, 11);
			this.btnCancel.MinimumSize = new Size(70, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(70, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "취소";
			this.lstColumn.BackColor = Color.White;
			this.lstColumn.BorderStyle = BorderStyle.None;
			this.lstColumn.ColumnEndColor = Color.FromArgb(200, 218, 236);
			this.lstColumn.ColumnStartColor = Color.FromArgb(223, 235, 248);
			this.lstColumn.ColumnWidth = 60;
			this.lstColumn.ForeColor = Color.Black;
			this.lstColumn.GridLinesColor = Color.FromArgb(203, 225, 252);
			this.lstColumn.ItemPadding = new Padding(0);
			this.lstColumn.Location = new Point(3, 139);
			this.lstColumn.Name = "lstColumn";
			this.lstColumn.Size = new Size(410, 23);
			this.lstColumn.TabIndex = 4;
			this.lstColumn.ViewMode = ViewMode.Line;
			this.lblSelectedItems.Location = new Point(3, 119);
			this.lblSelectedItems.Margin = new Padding(3, 10, 3, 3);
			this.lblSelectedItems.Name = "lblSelectedItems";
			this.lblSelectedItems.Size = new Size(64, 14);
			this.lblSelectedItems.TabIndex = 5;
			this.lblSelectedItems.Text = "추가된 항목";
			this.flowLayoutBody.AutoSize = true;
			this.flowLayoutBody.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutBody.Controls.Add(this.lblInfo);
			this.flowLayoutBody.Controls.Add(this.grpViewItems);
			this.flowLayoutBody.Controls.Add(this.lblSelectedItems);
			this.flowLayoutBody.Controls.Add(this.lstColumn);
			this.flowLayoutBody.Controls.Add(this.flowLayoutButtons);
			this.flowLayoutBody.FlowDirection = FlowDirection.TopDown;
			this.flowLayoutBody.Location = new Point(10, 10);
			this.flowLayoutBody.Margin = new Padding(3, 3, 10, 3);
			this.flowLayoutBody.Name = "flowLayoutBody";
			this.flowLayoutBody.Size = new Size(416, 218);
			this.flowLayoutBody.TabIndex = 6;
			this.flowLayoutButtons.AutoSize = true;
			this.flowLayoutButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutButtons.Controls.Add(this.btnCancel);
			this.flowLayoutButtons.Controls.Add(this.btnOk);
			this.flowLayoutButtons.Dock = DockStyle.Top;
			this.flowLayoutButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flowLayoutButtons.Location = new Point(3, 168);
			this.flowLayoutButtons.Name = "flowLayoutButtons";
			this.flowLayoutButtons.Padding = new Padding(0, 8, 0, 10);
			this.flowLayoutButtons.Size = new Size(410, 47);
			this.flowLayoutButtons.TabIndex = 6;
			base.AutoScaleDimensions = new SizeF(7f, 14f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			base.ClientSize = new Size(434, 288);
			base.Controls.Add(this.flowLayoutBody);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "CustomViewItemForm";
			this.Text = "CustomViewItemForm";
			((ISupportInitialize)this.grpViewItems).EndInit();
			this.grpViewItems.ResumeLayout(false);
			this.grpViewItems.PerformLayout();
			this.flowLayoutBody.ResumeLayout(false);
			this.flowLayoutBody.PerformLayout();
			this.flowLayoutButtons.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Catalog of selectable items, one check box each.
		/// </summary>
		private List<ViewTypeInfo> _viewItemList;

		/// <summary>
		/// Comma-separated item names that define the selection and its order.
		/// </summary>
		private string _viewItem;

		/// <summary>
		/// Names parsed from _viewItem, trimmed and non-empty, in string order.
		/// </summary>
		private List<string> _currViewItemList;

		private SizeMode _sizeMode = SizeMode.Normal;

		private IContainer components;

		private LabelControl lblInfo;

		private GroupControl grpViewItems;

		private LabelControl lblSelectedItems;

		private SimpleButton btnOk;

		private SimpleButton btnCancel;

		private SmartListBox lstColumn;

		private FlowLayoutPanel flowLayoutItems;

		private FlowLayoutPanel flowLayoutBody;

		private FlowLayoutPanel flowLayoutButtons;
	}
}
