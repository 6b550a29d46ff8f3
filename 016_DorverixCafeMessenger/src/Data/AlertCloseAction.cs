/*
 * Byte-sized close behavior numbered from 1: a delay in seconds or a confirm.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum AlertCloseAction : byte
	{
		Sec_15 = 1,
		Sec_30,
		Sec_45,
		Sec_60,
		Confirm
	}
}
