/*
 * Eight drawing states that cover shape creation, drawing, selection, transfer, moving,
 * completion, and deletion.
 */
namespace Dorverix.CafeMessenger
{
	public enum DrawModes
	{
		None,
		ShapeCreate,
		ShapeDraw,
		ShapeSelcted,
		ShapeTransfer,
		ShapeMove,
		ShapeCompleted,
		ShapeDelete
	}
}
