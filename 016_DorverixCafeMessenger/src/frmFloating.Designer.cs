using System.ComponentModel;

namespace Dorverix.CafeMessenger {
	
	partial class frmFloating {
		private IContainer components;
		private Dorverix.Windows.Forms.SkinButton btnMsg;
		private System.Windows.Forms.ToolTip toolTip;
		private Dorverix.Windows.Forms.SkinButton btnPhone;
		private Dorverix.Windows.Forms.SkinButton btnMobile;
	
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnMsg = new Dorverix.Windows.Forms.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnPhone = new Dorverix.Windows.Forms.SkinButton();
			this.btnMobile = new Dorverix.Windows.Forms.SkinButton();
			this.SuspendLayout();
			// 
			// btnMsg
			// 
			this.btnMsg.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(((Dorverix.Windows.Forms.Skin.BorderLine)(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1))));
			this.btnMsg.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))), ((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))));
			this.btnMsg.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.Image;
			this.btnMsg.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnMsg.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnMsg.FaceImageRegion = "1,1,1,1";
			this.btnMsg.Location = new System.Drawing.Point(144, 1);
			this.btnMsg.Name = "btnMsg";
			this.btnMsg.Size = new System.Drawing.Size(18, 22);
			this.btnMsg.TabIndex = 1;
			this.toolTip.SetToolTip(this.btnMsg, "쪽지 보내기");
			// 
			// btnPhone
			// 
			this.btnPhone.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(((Dorverix.Windows.Forms.Skin.BorderLine)(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1))));
			this.btnPhone.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))), ((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))));
			this.btnPhone.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.Image;
			this.btnPhone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnPhone.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnPhone.FaceImageRegion = "1,1,1,1";
			this.btnPhone.Location = new System.Drawing.Point(108, 1);
			this.btnPhone.Name = "btnPhone";
			this.btnPhone.Size = new System.Drawing.Size(18, 22);
			this.btnPhone.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnPhone, "전화 걸기");
			// 
			// btnMobile
			// 
			this.btnMobile.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(((Dorverix.Windows.Forms.Skin.BorderLine)(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1))));
			this.btnMobile.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))), ((Dorverix.Windows.Forms.Skin.BorderRound)(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F))));
			this.btnMobile.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.Image;
			this.btnMobile.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnMobile.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnMobile.FaceImageRegion = "1,1,1,1";
			this.btnMobile.Location = new System.Drawing.Point(126, 1);
			this.btnMobile.Name = "btnMobile";
			this.btnMobile.Size = new System.Drawing.Size(18, 22);
			this.btnMobile.TabIndex = 3;
			this.toolTip.SetToolTip(this.btnMobile, "휴대전화");
			// 
			// frmFloating
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(184, 24);
			this.Controls.Add(this.btnPhone);
			this.Controls.Add(this.btnMobile);
			this.Controls.Add(this.btnMsg);
			this.MinimumSize = new System.Drawing.Size(184, 24);
			this.Name = "frmFloating";
			this.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "플로팅";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
