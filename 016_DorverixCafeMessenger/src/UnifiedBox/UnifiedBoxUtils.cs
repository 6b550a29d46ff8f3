namespace Dorverix.CafeMessenger.UnifiedBox
{
	using System;
	using Dorverix.CafeMessenger.Data;

	/// <summary>
	/// Conversions shared by the unified-box views: the search field and period of the search bar,
	/// and the call type column text.
	/// </summary>
	internal static class UnifiedBoxUtils
	{
		internal static int getSearchType(UnifiedBoxSearchType type)
		{
			switch (type)
			{
				case UnifiedBoxSearchType.SenderName: return MessageSearchType.SENDER_NAME;
				case UnifiedBoxSearchType.ReceverName: return MessageSearchType.RECEIVER_NAME;
				case UnifiedBoxSearchType.Content: return MessageSearchType.CONTENT;
				case UnifiedBoxSearchType.Memo: return MessageSearchType.MEMO;
				case UnifiedBoxSearchType.PhoneNumber: return MessageSearchType.PHONE_NUMBER;
				case UnifiedBoxSearchType.ChatTitle: return MessageSearchType.CHAT_TITLE;
				default: return MessageSearchType.NONE;
			}
		}

		/// <summary>The start of the period that ends now.</summary>
		internal static DateTime GetBeforeDateTime(SearchRange range)
		{
			DateTime now = DateTime.Now;
			switch (range)
			{
				case SearchRange.OneMonth: return now.AddMonths(-1);
				case SearchRange.ThreeMonth: return now.AddMonths(-3);
				case SearchRange.SixMonth: return now.AddMonths(-6);
				default: return now.AddDays(-7);
			}
		}

		/// <summary>Localized text "Sid.Frm_UBox_CallType_{OutBound|InBound|Missed|All}".</summary>
		internal static string getCallTypeToString(CallType type)
		{
			return Localizer.GetString(string.Format("Sid.Frm_UBox_CallType_{0}", type));
		}
	}
}
