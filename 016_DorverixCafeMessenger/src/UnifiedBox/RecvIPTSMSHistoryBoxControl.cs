using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// 통합보관함 - 받은 문자동보 (IPTRecvMessage 페이지).
	/// SendIPTSMSHistoryBoxControl holds the whole IP-phone text view: its list request, delete,
	/// read marking, new-message notifications, detail view, attachments, print and save. This
	/// page is that view on the received texts (MessageType.Reseve).
	/// </summary>
	public class RecvIPTSMSHistoryBoxControl : SendIPTSMSHistoryBoxControl
	{
		protected override MessageType PageMessageType
		{
			get { return MessageType.Reseve; }
		}
	}
}
