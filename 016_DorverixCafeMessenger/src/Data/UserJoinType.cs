/*
 * Two user-join modes; GroupAdd is another name for GroupSelect, whose value is zero.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum UserJoinType
	{
		GroupSelect,
		UserJoin,
		GroupAdd = GroupSelect
	}
}
