using System.Windows;
using System.Windows.Controls;

namespace Dorverix.CafeMessenger.WpfControls
{
    /// <summary>
    /// ChatSendingCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ChatSendingCtrl : UserControl
    {
        public ChatSendingCtrl()
        {
            // Loads the XAML layout; the grid and path fields are null before this call.
            InitializeComponent();
        }
    }
}
