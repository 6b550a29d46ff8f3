/*
 * Byte-sized chat permission: allow everyone except a user list, or allow only that list.
 */
namespace Dorverix.CafeMessenger.Data
{
	public enum AllowChatType : byte
	{

		AllowChatExceptUserList,

		AllowChatUserList
	}
}
