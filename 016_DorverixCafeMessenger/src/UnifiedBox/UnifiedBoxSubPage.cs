/*
 * Sub-page codes in the low byte; MASK 0xFF extracts them from a UnifiedBoxPages value.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
	internal enum UnifiedBoxSubPage : byte
	{
		MASK = 0xFF,
		None = 0x00,
		All = 0x01,
		Send = 0x02,
		Receive = 0x03,
		Missed = 0x04
	}
}
