using System;

namespace Dorverix.Windows
{
	/// <summary>
	/// The scroll bar a GetScrollRange / GetScrollPos call reads.
	/// </summary>
	public enum SBOrientation
	{
		SB_HORZ = 0,
		SB_VERT = 1,
	}
}
