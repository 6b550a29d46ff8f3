using System;

namespace Dorverix.Windows.WM
{
	/// <summary>
	/// SetWindowPos flags (SWP_*).
	/// </summary>
	[Flags]
	public enum SizeFlag : uint
	{
		SWP_NOSIZE = 0x0001,
		SWP_NOMOVE = 0x0002,
		SWP_NOZORDER = 0x0004,
		SWP_NOACTIVATE = 0x0010,
	}
}
