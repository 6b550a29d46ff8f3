/*
 * Login states as powers of two, except ConnectRetry 15, which equals the four connect values
 * combined, and ProgramUpdate 240, which equals the four login values combined.
 */
namespace Dorverix.CafeMessenger.Controls
{
	internal enum LoginStatus
	{
		None = 0,
		Connecting = 1,
		ConnctFailure = 2,
		Connected = 4,
		Disconnect = 8,
		ConnectRetry = 15,
		LoginRequest = 16,
		LoginSuccess = 32,
		LoginFailure = 64,
		LoginDuplicate = 128,
		ProgramUpdate = 240,
		Logout = 256,
		LoginRetry = 512,
		AutoLogin = 4096,
		ManualLogin = 8192
	}
}
