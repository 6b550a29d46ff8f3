/*
 * Drop position for a drag: top, insert, or bottom, numbered 0 to 2.
 */
namespace Dorverix.CafeMessenger
{
	public enum DragType
	{
		TOP,
		INSERT,
		BOTTOM
	}
}
