/*
 * Byte-sized search period, from one week (0) to six months (3).
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
	public enum SearchRange : byte
	{
		OneWeek,
		OneMonth,
		ThreeMonth,
		SixMonth
	}
}
