namespace Dorverix.CafeMessenger.Data
{
	/// <summary>
	/// None is 0 and FastLogin is 5, in declaration order.
	/// </summary>
	internal enum RunOptionType : byte
	{
		None,
		AutoLogin,
		Shortcut,
		DORRODOR_AutoSSO,
		SSO,
		FastLogin,
		// The other names the callers use for the same options.
		Normal = None,
		Auto = AutoLogin,
		DorrodorSso = DORRODOR_AutoSSO
	}
}
