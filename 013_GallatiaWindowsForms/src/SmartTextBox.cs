using System.Windows.Forms;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// 텍스트 상자. Callers use only the members of TextBox.
    /// </summary>
    public class SmartTextBox : TextBox
    {
    }
}
