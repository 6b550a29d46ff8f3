/*
 * Owner-draws each row of a SmartListBox bound to DataRows that describe attached files: a
 * file-type icon, an optional download progress bar at the right edge, and the file name trimmed
 * with an ellipsis. In read mode the name is shortened with CoreUtils.GetAttachFileName and
 * followed by its size. Files whose status carries the error flag are greyed out and prefixed with
 * a localized expired, virus or deleted label. The row columns read are fileSta, ext, progress,
 * name and len.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using Gallatia.Windows.Forms;

using System.ComponentModel;
using System.ComponentModel.Design;


using Dorverix.CafeMessenger;
using System.Data;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Drawing;

namespace Dorverix.CafeMessenger.Controls
{
    class FileListBox : SmartListBox
    {
		[DefaultValue(false)]
		public bool IsReadMode { get; set; }

        #region [OnDrawItem]
        protected override void OnDrawItem(SmartDrawItemEventArgs e)
        {
            DataRow row = GetDataRow(e.Index);

            // The selection background is drawn before the active-row check, so a selected
            // inactive row still shows the highlight but no content.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) // 선택상태
            {
                e.DrawBackground();
            }

            if (Dorverix.Data.DataRowUtils.DataRowIsActive(row) == false) return;

            Rectangle itemRect = e.Bounds;
            StringFormat itemFormat = new StringFormat();

            FileStatus fileSta = (FileStatus)row["fileSta"];
            // fileSta is a flag set; any status containing all the Status_Error bits counts as
            // disabled.
            bool fileDisable = (fileSta & FileStatus.Status_Error) == FileStatus.Status_Error;

            Color fontColor = (fileDisable && IsReadMode) ? Dorverix.Windows.Forms.SkinUtil.SkinColors.ControlDarkDark  : e.ForeColor;


            // 1. icon을 그린다.
            string fileExt = Dorverix.Data.DataRowUtils.GetString(row, "ext");
            // The extension may be stored with a leading dot; it is stripped before the icon
            // lookup, e.g. ".pdf" becomes "pdf".
            fileExt = fileExt.TrimStart(new char[] {'.'});

            Bitmap icon = Dorverix.CafeMessenger.Drawing.ImagePaint.GetFileExtImage(fileExt);

            int iconSize = UIUtils.GetIconSize();
            int iconHeight = iconSize;

            Rectangle deRect = new Rectangle(0, 0, icon.Width, icon.Height);

            // The icon is scaled to the UI icon size, placed 2 pixels from the left and vertically
            // centred; the text area then starts after it.
            e.Graphics.DrawImage(icon, new Rectangle(itemRect.X + 2, itemRect.Y + (itemRect.Height - iconHeight) / 2, iconSize, iconHeight), deRect, GraphicsUnit.Pixel);

            itemRect.X += 2 + iconSize;
            itemRect.Width -= 2 + iconSize;

            // 2. 다운로드 진행 퍼센트
            if (!row.IsNull("progress"))
            {
                ProgressInfo progress = (ProgressInfo)row["progress"];
                int barW = 100;
                int barMargin = 3;
                int barH = 11;

                // The bar is 100x11 pixels, right-aligned with a 3-pixel margin. Example: for a
                // 300-pixel-wide area starting at x 20, the bar starts at x 217 and the name keeps
                // 197 pixels.
                Rectangle deBarRect = new Rectangle(itemRect.Right - (barW + barMargin), itemRect.Y + (itemRect.Height - barH) / 2, barW, barH);

                // The bar maximum is 100, so Percent is read on a 0 to 100 scale.
                ImagePaint.DrawProgressBar(e.Graphics, deBarRect, 100, progress.Percent);

                itemRect.Width -= deBarRect.Width + barMargin;
            }

            // 3. 파일명 그리기
            if (itemRect.Width > 0)
            {
                itemFormat.Alignment = StringAlignment.Near;
                itemFormat.LineAlignment = StringAlignment.Center;
                itemFormat.FormatFlags = StringFormatFlags.NoWrap;
                itemFormat.Trimming = StringTrimming.EllipsisCharacter;

                string text = Dorverix.Data.DataRowUtils.GetString(row, "name");

				if (IsReadMode)
				{
					text = CoreUtils.GetAttachFileName(text);
					text += " (" + CoreUtils.ConvertFileLength((long)row["len"]) + ")";

					if (fileDisable)
					{
						string str = string.Empty;

						// Expired and Virus match only when fileSta equals exactly that value; any
						// other error combination is labelled as deleted.
						switch (fileSta)
						{
							case FileStatus.Expired: str = strExpired; break;
							case FileStatus.Virus: str = strVirus; break;
							case FileStatus.Deleted:
							default: str = strDeleted; break;
						}

						text = string.Format("[{0}] {1}", str, text);
					}
				}

                e.Graphics.DrawString(text, e.Font, new SolidBrush(fontColor), itemRect, itemFormat);
            }

            // The icon bitmap is disposed after each paint, so every bitmap returned by
            // GetFileExtImage is owned by this method.
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }

            if (itemFormat != null)
            {
                itemFormat.Dispose();
                itemFormat = null;
            }
        }
        #endregion

		
		/// <summary>
		/// Labels are resolved once per instance, when the control is created.
		/// </summary>
		private string strExpired	=		Localizer.GetString("Sid.Frm_Txt_FileExpired");
		private string strVirus		=		Localizer.GetString("Sid.Frm_Txt_FileVirus");
		private string strDeleted	=		Localizer.GetString("Sid.Frm_Txt_FileDeleted");
    }
}
