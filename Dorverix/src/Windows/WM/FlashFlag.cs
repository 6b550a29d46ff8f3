using System;

namespace Dorverix.Windows.WM
{
	/// <summary>
	/// FlashWindowEx flags (FLASHW_*): Stop ends flashing, All flashes caption and taskbar button.
	/// </summary>
	[Flags]
	public enum FlashFlag
	{
		Stop = 0,
		All = 3,
	}
}
