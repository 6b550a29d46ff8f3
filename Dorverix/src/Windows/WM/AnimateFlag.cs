using System;

namespace Dorverix.Windows.WM
{
	/// <summary>
	/// AnimateWindow flags (AW_*), with the shorter names the notify forms use for the same bits.
	/// </summary>
	[Flags]
	public enum AnimateFlag
	{
		AW_HOR_POSITIVE = 0x00000001,
		AW_HOR_NEGATIVE = 0x00000002,
		AW_VER_POSITIVE = 0x00000004,
		AW_VER_NEGATIVE = 0x00000008,
		AW_HIDE = 0x00010000,
		AW_SLIDE = 0x00040000,
		AW_BLEND = 0x00080000,

		VER_POSITIVE = AW_VER_POSITIVE,
		VER_NEGATIVE = AW_VER_NEGATIVE,
		HIDE = AW_HIDE,
		SLIDE = AW_SLIDE,

		ANJ_VERTICAL_POSITIVE = AW_VER_POSITIVE,
		ANOE_VERTICAL_NEGATIVE = AW_VER_NEGATIVE,
		ANOE_SINGLE_SLIDE = AW_SLIDE,
		ANC_FADE_HIDE = AW_HIDE | AW_BLEND,
	}
}
