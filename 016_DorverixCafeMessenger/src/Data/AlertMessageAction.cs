/*
 * Byte-sized message alert behavior numbered from 1: notify, popup, or flash.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum AlertMessageAction : byte
	{
		Notify = 1,
		Popup,
		Flash
	}
}
