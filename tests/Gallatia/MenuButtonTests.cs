using Gallatia.Windows.Forms;
using Xunit;

namespace CafeMessenger.Tests.Gallatia
{
    public class MenuButtonTests
    {
        // The built-in buttons cut their 14x13 glyphs out of the TitleBarButtons14x13 image in
        // the assembly's resources (read through System.Resources.Extensions).
        [Fact]
        public void PinButtonCutsBothGlyphsFromTheResourceStrip()
        {
            MenuButton button = new MenuButton { ButtonName = MenuButton.MenuButtonName.Pin };

            Assert.Equal(14, button.ButtonImage.Width);
            Assert.Equal(13, button.ButtonCheckedImage.Height);
        }
    }
}
