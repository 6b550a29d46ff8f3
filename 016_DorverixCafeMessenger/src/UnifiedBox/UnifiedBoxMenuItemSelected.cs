using System;

namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// 통합보관함 메뉴에서 고른 페이지
	/// </summary>
	public class UnifiedBoxMenuItemSelected : EventArgs
	{
		public UnifiedBoxPages SelectPage { get; private set; }

		public UnifiedBoxMenuItemSelected(UnifiedBoxPages selectPage)
		{
			SelectPage = selectPage;
		}
	}
}
