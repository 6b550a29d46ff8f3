/*
 * Exposes the attachment list box, two split containers, and three settable flags:
 * AllDownloadEnabled, DownloadEnabled, and IsFileInfoView.
 */
using Gallatia.Windows.Forms;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
	internal interface IAttachFileContainer
	{
		SmartListBox AttachListBox { get; }

		SplitContainer AttachSplitBase { get; }

		SplitContainer AttachSplitFile { get; }

		bool AllDownloadEnabled { get; set; }

		bool DownloadEnabled { get; set; }

		bool IsFileInfoView { get; set; }
	}
}
