namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// 통합보관함 - 받은 문자동보 (IPTRecvMessage 페이지).
	/// SendIPTSMSHistoryBoxControl already holds the whole received IP-phone text view: its list
	/// request, delete, read marking, new-message notifications, detail view, attachments, print
	/// and save all work on received texts (MessageType.Reseve). This page is that view under the
	/// name the unified box gives the received-text page.
	/// </summary>
	public class RecvIPTSMSHistoryBoxControl : SendIPTSMSHistoryBoxControl
	{
	}
}
