/*
 * Where the cursor lies relative to a region: outside it, inside it, or at one of its four
 * corners.
 */
namespace Dorverix.CafeMessenger
{
	public enum CursorLocations
	{

		NotContain,

		Contain,

		LeftTop,

		RightTop,

		LeftBottom,

		RightBottom
	}
}
