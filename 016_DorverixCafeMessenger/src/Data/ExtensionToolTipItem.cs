/*
 * Seven user fields an extended tooltip can show, from group name to mobile.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum ExtensionToolTipItem
	{
		Tt_GroupName,
		Tt_TeamName,
		Tt_Tel,
		Tt_Business,
		Tt_Position,
		Tt_Email,
		Tt_Mobile
	}
}
