/*
 * Each page is a group plus a sub-page: SendCall 0x000302 masks to Call 0x000300 and to sub-page
 * Send 0x02.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
	public enum UnifiedBoxPages
	{
		SendMessage = 0x000102,
		RecvMessage = 0x000103,
		ChatHistory = 0x000200,
		AllCall = 0x000301,
		SendCall = 0x000302,
		RecvCall = 0x000303,
		MissedCall = 0x000304,
		IPTSendMessage = 0x000402,
		IPTRecvMessage = 0x000403,
		SMSSendMessage = 0x000502,
		SMSRecvMessage = 0x000503
	}
}
