/*
 * Byte-sized login id view numbered from 1: Full, HalfPassword, or AllPassword.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum LoginIdViewType : byte
	{
		Full = 1,
		HalfPassword,
		AllPassword
	}
}
