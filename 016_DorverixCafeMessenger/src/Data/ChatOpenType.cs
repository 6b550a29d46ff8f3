/*
 * Two ways to open a chat: as a tab page, or as a single one.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum ChatOpenType
	{
		TabPage,
		Single
	}
}
