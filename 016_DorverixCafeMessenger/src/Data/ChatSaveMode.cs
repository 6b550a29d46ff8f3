/*
 * Byte-sized chat saving choice, with None as zero, then Save and Confirm.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum ChatSaveMode : byte
	{
		None,
		Save,
		Confirm
	}
}
