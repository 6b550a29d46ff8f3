/*
 * Pairs a user id with a user type.
 */
namespace Dorverix.CafeMessenger.Data.Info
{
	public class TinyFloatingInfo
	{
		public string uID
		{
			get;
			set;
		}
		public UserType uTY
		{
			get;
			set;
		}

		public TinyFloatingInfo()
		{

		}
		public TinyFloatingInfo(string userId, UserType userType)
		{
			uID = userId;
			uTY = userType;
		}
	}
}
