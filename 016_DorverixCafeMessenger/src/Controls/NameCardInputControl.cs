/*
 * A user control for entering name-card fields, with a read-only corp label, that reports edits to
 * listeners. Each field's Tag names the shape it feeds, and every text change is forwarded through
 * ShapeTextChanged. Both phone boxes share the "tel" tag, so the handler substitutes whichever
 * phone box the radio buttons select. Toggling rdoInLine raises PhoneTypeChanged. The constructor
 * also hides the extension row and shifts the rows below it up.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	public partial class NameCardInputControl : UserControl
	{
		public event EventHandler ShapeTextChanged;
		public event EventHandler PhoneTypeChanged;

		protected override Size DefaultSize { get { return new Size(313, 253); } }

		public string FromName { get { return txtName.Text; } set { txtName.Text = value; } }
		public string CorpName { get { return lblCorpName.Text; } set { lblCorpName.Text = value; } }
		public string GroupName { get { return txtGroup.Text; } set { txtGroup.Text = value; } }
		public string InLineNumber { get { return txtInLine.Text; } set { txtInLine.Text = value; } }
		public string MobileNumber { get { return txtMobile.Text; } set { txtMobile.Text = value; } }
		/// <summary>
		/// Follows the radio buttons: the extension box when rdoInLine is checked, otherwise the
		/// mobile box; there is no setter.
		/// </summary>
		public string PhoneNumber { get { return rdoInLine.Checked ? txtInLine.Text : txtMobile.Text; } }
		public string Email { get { return txtEmail.Text; } set { txtEmail.Text = value; } }
		public string Memo { get { return txtMemo.Text; } set { txtMemo.Text = value; } }

		public string Bytes { get { return lblBytes.Text; } set { lblBytes.Text = value; } }
		public bool BytesVisible { get { return lblBytes.Visible; } set { lblBytes.Visible = value; } }

		public NameCardInputControl()
		{
			InitializeComponent();

			// Tag에 shape name
			lblCorpName.Tag = "corp";
			txtName.Tag = "name";
			txtGroup.Tag = "group";
			txtInLine.Tag = "tel";
			txtMobile.Tag = "tel";
			txtEmail.Tag = "email";
			txtMemo.Tag = "memo";

			rdoInLine.CheckedChanged += OnPhoneTypeChanged;

			// 텍스트 변경시 모양에 바로 변경 적용하도록 한다.
			lblCorpName.TextChanged += OnShapeTextChanged;
			txtName.TextChanged += OnShapeTextChanged;
			txtGroup.TextChanged += OnShapeTextChanged;
			txtInLine.TextChanged += OnShapeTextChanged;
			txtMobile.TextChanged += OnShapeTextChanged;
			txtEmail.TextChanged += OnShapeTextChanged;
			txtMemo.TextChanged += OnShapeTextChanged;

			// Rejects every character except digits, backspace and '-', unless Control is held, so
			// Ctrl shortcuts still reach the box.
			txtMobile.KeyPress += (snd, ev) =>
			{
				// 휴대전화 번호에서 숫자 이외의 문자 입력 차단
				if ((ModifierKeys & Keys.Control) != Keys.Control &&
					!Char.IsDigit(ev.KeyChar) &&
					ev.KeyChar != Convert.ToChar(Keys.Back) &&
					ev.KeyChar != '-')
				{
					ev.Handled = true;
				}
			};

			// 내선 라인이 없는 버전일 경우의 위치 조정
			this.SuspendLayout();
			// With the designer layout, mobile sits at 115 and the extension row at 80, so
			// deltaTop is 35. The extension row is hidden, the rows below move up 35 pixels, and
			// the memo box grows by 35 to fill the gap.
			var deltaTop = Math.Max(lblMobile.Top - lblInLine.Top, 0);
			if (deltaTop > 0)
			{
				rdoInLine.Visible = false;
				rdoMobile.Visible = false;
				txtInLine.Visible = false;
				lblInLine.Visible = false;
				lblSeperator6.Visible = false;

				lblSeperator7.Top -= deltaTop;
				lblMobile.Top -= deltaTop;
				lblEmail.Top -= deltaTop;
				lblMemo.Top -= deltaTop;
				txtMobile.Top -= deltaTop;
				txtEmail.Top -= deltaTop;
				txtMemo.Top -= deltaTop;
				txtMemo.Height += deltaTop;
			}
			this.ResumeLayout();
		}

		public void Clear()
		{
			this.SuspendLayout();
			// Empties the editable boxes but leaves the corp label, then focuses the name box.
			txtName.Clear();
			txtGroup.Clear();
			txtInLine.Clear();
			txtMobile.Clear();
			txtMemo.Clear();
			txtEmail.Clear();
			txtName.Focus();
			this.ResumeLayout();
		}

		private void OnShapeTextChanged(object sender, EventArgs e)
		{
			var control = sender as Control;

			// A change in either phone box is reported with the radio-selected box as sender, so a
			// listener reads the active number even when the other box changed.
			if(control != null && control.Tag != null && ((string)control.Tag) == "tel")
			{
				// 전화번호의 경우 UI에 보이는 놈과 실제 것이 다른경우 누구것인지 확인하여 지정해야 할듯
				if(rdoInLine.Checked)
				{
					control = txtInLine;
				}
				else
				{
					control = txtMobile;
				}
			}

			if (ShapeTextChanged != null)
				ShapeTextChanged(control, e);
		}

		private void OnPhoneTypeChanged(object sender, EventArgs e)
		{
			if(PhoneTypeChanged != null)
			{
				// Listeners receive this control as sender, not the radio button.
				PhoneTypeChanged(this, e);
			}
		}
	}
}
