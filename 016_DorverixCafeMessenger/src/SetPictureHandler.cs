/*
 * Delegate with the same signature as ISupportPicture.SetPicture: a user id and a file path.
 */
namespace Dorverix.CafeMessenger
{
	public delegate void SetPictureHandler(string userId, string filePaht);
}
