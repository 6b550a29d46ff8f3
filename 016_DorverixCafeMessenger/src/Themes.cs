/*
 * Eight color themes, numbered 0 to 7 from Coral_Red to Purple.
 */
namespace Dorverix.CafeMessenger
{
	public enum Themes
	{
		Coral_Red,
		Pink,
		Orange,
		Yellow_Green,
		Dark_Green,
		Blue,
		Cobalt_Blue,
		Purple
	}
}
