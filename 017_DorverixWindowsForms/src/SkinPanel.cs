using System.ComponentModel;

namespace Dorverix.Windows.Forms
{
	/// <summary>
	/// 테두리(Border)를 그리는 컨테이너 패널입니다. 자식 컨트롤을 담고 배경과 테두리는 <see cref="SkinControl"/>이 그립니다.
	/// </summary>
	[ToolboxItem(true)]
	public class SkinPanel : SkinControl
	{
	}
}
