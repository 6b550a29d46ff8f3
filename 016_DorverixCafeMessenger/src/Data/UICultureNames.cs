/*
 * Holds the two-letter culture names for the Korean and English UI.
 */
namespace Dorverix.CafeMessenger.Data
{
	public struct UICultureNames
	{
		internal const string Korea = "ko";
		internal const string English = "en";
	}
}
