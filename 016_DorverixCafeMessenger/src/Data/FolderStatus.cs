/*
 * Six folder display states, including green forms of the closed and open states.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum FolderStatus
	{
		Close,
		Open,
		MyGroup,
		Empty,
		CloseGreen,
		OpenGreen
	}
}
