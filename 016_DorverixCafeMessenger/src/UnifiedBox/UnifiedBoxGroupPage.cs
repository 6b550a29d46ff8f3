/*
 * Group codes held in the second byte; MASK 0x00FF00 extracts that byte from a page value.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
	public enum UnifiedBoxGroupPage
	{
		MASK = 0x00FF00,
		Message = 0x000100,
		Chat = 0x000200,
		Call = 0x000300,
		IPTMessage = 0x000400,
		SMSMessage = 0x000500
	}
}
