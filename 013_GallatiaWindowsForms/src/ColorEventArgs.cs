/*
 * Event data that carries a single Color, fixed at construction and exposed read-only.
 */
using System;
using System.Drawing;

namespace Gallatia.Windows.Forms
{
	public class ColorEventArgs : EventArgs
	{
		private Color m_Color;

		public Color Color { get { return m_Color; } }

		public ColorEventArgs(Color color)  : base()
		{
			m_Color = color;
		}
	}
}
