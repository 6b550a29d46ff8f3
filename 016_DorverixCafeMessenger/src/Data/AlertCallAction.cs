/*
 * Byte-sized call alert action numbered from 1, so a zero byte is not a member.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum AlertCallAction : byte
	{
		Sec_15 = 1,
		Sec_30,
		Sec_45,
		Sec_60,
		Active,
		Confirm
	}
}
