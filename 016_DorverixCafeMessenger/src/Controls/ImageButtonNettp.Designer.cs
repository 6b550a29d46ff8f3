#pragma warning disable 1591
namespace Dorverix.CafeMessenger.Controls
{
    partial class ImageButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			// 
			// ImageButton
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "ImageButton";
			this.Size = new System.Drawing.Size(22, 19);
			this.ResumeLayout(false);
        }

        #endregion
    }
}
#pragma warning restore 1591
