/*
 * What a double-click does: nothing, chat, a message, a call, or a context menu.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum DoubleClickAction : byte
	{
		None,
		Chatting,
		WriteMessage,
		PhoneCall,
		MobileCall,
		ShowContextMenu
	}
}
