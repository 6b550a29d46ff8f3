using System.Windows.Controls;

namespace Dorverix.CafeMessenger.WpfControls
{
    /// <summary>
    /// ChatRoomExitButton.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ChatRoomExitButton : UserControl
    {
        public ChatRoomExitButton()
        {
            // Loads the XAML layout, so LayoutRoot stays null until this call.
            InitializeComponent();
        }
    }
}
