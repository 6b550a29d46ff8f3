/*
 * Implemented by controls that can flash a given number of times.
 */
namespace Dorverix.CafeMessenger.Controls
{
	internal interface ISupportFlash
	{

		void FlashEx(int count);
	}
}
