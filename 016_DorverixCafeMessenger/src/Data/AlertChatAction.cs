/*
 * Byte-sized chat alert behavior numbered from 1: notify, popup, or flash.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum AlertChatAction : byte
	{
		Notify = 1,
		Popup,
		Flash
	}
}
