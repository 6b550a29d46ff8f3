using System.Drawing;
using Dorverix.CafeMessenger;
using Xunit;

namespace CafeMessenger.Tests.Resources
{
    /// <summary>
    /// The messenger's menus, trees and forms take their icons and images from part 015's sets by ResManager's
    /// naming (ico_name_size, icon_name, ctrl_name[_silver], cap_name, the MCID set).
    /// </summary>
    public class ResManagerTests
    {
        [Fact]
        public void IconsComeInTheRequestedSizeAndTheOtherSetsByTheirPrefixes()
        {
            Assert.Equal(new Size(16, 16), ResManager.GetIconImage("grp_open", IconSize.S16).Size);
            Assert.Equal(new Size(24, 24), ResManager.GetIconImage("grp_open", IconSize.S24).Size);
            Assert.NotNull(ResManager.GetIconImage("phone_ext", ""));
            Assert.Null(ResManager.GetIconImage("phone_ext", "48"));
            Assert.IsType<Icon>(ResManager.GetIcon("unifiedbox"));

            Assert.NotNull(ResManager.GetControlImage("login_logo", true));
            Assert.NotNull(ResManager.GetBackgroundImage("namecard_sms"));
            Assert.NotNull(ResManager.GetShapeImage("heart_2"));
            Assert.NotNull(ResManager.GetCapImage("undo"));
            Assert.NotNull(ResManager.GetMcidImage("caption_bg"));
            Assert.Null(ResManager.GetMcidImage("no_such_image"));
        }
    }
}
