/*
 * A text box whose default padding is 10 pixels on the left and 3 above and below.
 */
using System.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using Dorverix.Properties;
namespace Dorverix.Windows.Forms
{ 
	public class PaddedTextBox : TextBox
	{ 
		protected override Padding DefaultPadding
		{
			get
			{
				return new Padding(10, 3, 0, 3);
			}
		}
	}
}
