/*
 * Implemented by types that can set a user's picture from a file path.
 */
namespace Dorverix.CafeMessenger
{
	internal interface ISupportPicture
	{

		void SetPicture(string userId, string filePath);
	}
}
