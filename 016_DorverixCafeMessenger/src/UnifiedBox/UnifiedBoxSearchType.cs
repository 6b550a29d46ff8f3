/*
 * Byte-sized field to search: sender, receiver, content, memo, phone number, or chat title.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
	public enum UnifiedBoxSearchType : byte
	{
		SenderName,
		ReceverName,
		Content,
		Memo,
		PhoneNumber,
		ChatTitle
	}
}
