using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms
{
	#region CaptureUtils

	/// <summary>
	/// 캡쳐를 지원하는 Utility입니다.
	/// </summary>
	internal class CaptureUtils
	{
		#region Static Method
		/// <summary>
		/// 모니터 전부를 포함하는 사각형 영역을 가져옵니다.
		/// </summary>
		/// <returns>모니터 전부를 포함하는 사각형 영역을 가져옵니다.</returns>
		internal static Rectangle GetAllScreensBounds()
		{
			// Starting at zero keeps the origin inside the result. For example, 1920x1080 at (0,
			// 0) plus 1280x1024 at (-1280, 0) gives (-1280, 0, 3200, 1080).
			int left = 0;
			int top = 0;
			int right = 0;
			int bottom = 0;

			Screen[] screens = Screen.AllScreens;
			foreach (Screen scr in screens)
			{
				left = Math.Min(left, scr.Bounds.X);
				top = Math.Min(top, scr.Bounds.Y);

				right = Math.Max(right, scr.Bounds.Right);
				bottom = Math.Max(bottom, scr.Bounds.Bottom);
			}

			return new Rectangle(left, top, right - left, bottom - top);
		}
		#endregion
	}

	#endregion

}
