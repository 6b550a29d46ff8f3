/*
 * Seven shape tools: none, free curve, rectangle, line, triangle, oval, and text.
 */
namespace Dorverix.CafeMessenger
{
	public enum ShapeModes
	{

		None,

		FreeCurve,

		Rectangle,

		Line,

		Triangle,

		Oval,

		Text
	}
}
