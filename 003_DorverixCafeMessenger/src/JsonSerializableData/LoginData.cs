/*
 * Internal login payload holding a login id, password, version string and LoginType value.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	using Dorverix.CafeMessenger.Data.Enums;

	internal class LoginData
	{
		public string loginId { get; set; }
		public string pwd { get; set; }
		public string ver { get; set; }
		public LoginType logTp { get; set; }
	}
}
