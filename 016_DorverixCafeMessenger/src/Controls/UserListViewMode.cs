/*
 * Five user list layouts, including unified sender and receiver lists.
 */
namespace Dorverix.CafeMessenger.Controls
{
	internal enum UserListViewMode
	{
		ThinList,
		DetailList,
		ListView,
		UnifiedSenderList,
		UnifiedReceiverList
	}
}
