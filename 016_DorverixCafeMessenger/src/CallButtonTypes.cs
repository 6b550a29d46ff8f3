/*
 * Three states for a call button: hang up, answer, or closed.
 */
namespace Dorverix.CafeMessenger
{
	public enum CallButtonTypes
	{

		HangUp,

		Answer,

		Closed
	}
}
