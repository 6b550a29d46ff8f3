/*
 * A list box whose border is drawn with left, bottom and right lines but no top line, plus a
 * 47-pixel-wide framed white box at the left edge.
 */
using System.Drawing;
using System.Windows.Forms;
using Gallatia.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	internal class SecretaryListBox : SmartListBox
	{
		protected override void OnDrawBorder(PaintEventArgs e)
		{
			Rectangle clipRectangle = e.ClipRectangle;
			Color color = Color.FromArgb(180, 180, 180);
			Pen pen = new Pen(color);
			e.Graphics.DrawLine(pen, clipRectangle.X, clipRectangle.Y, clipRectangle.X, clipRectangle.Bottom - 1);
			e.Graphics.DrawLine(pen, clipRectangle.X, clipRectangle.Bottom - 1, clipRectangle.Right - 1, clipRectangle.Bottom - 1);
			e.Graphics.DrawLine(pen, clipRectangle.Right - 1, clipRectangle.Y, clipRectangle.Right - 1, clipRectangle.Bottom - 1);
			// With a clip of (0,0,200,30) the box outline runs from (2,1) at 47x26, and the white
			// fill then covers (3,2) at 46x25 inside it.
			clipRectangle.X += 2;
			clipRectangle.Y++;
			clipRectangle.Width = 47;
			clipRectangle.Height -= 4;
			pen.Color = Color.FromArgb(155, 155, 155);
			e.Graphics.DrawRectangle(pen, clipRectangle);
			pen.Dispose();
			clipRectangle.X++;
			clipRectangle.Y++;
			clipRectangle.Width--;
			clipRectangle.Height--;
			e.Graphics.FillRectangle(new SolidBrush(Color.White), clipRectangle);
		}
	}
}
