/*
 * Carries an McidInfo in command event arguments; the value is set once at construction.
 */
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class McidEventArgs : CommandEventArgs
	{
		public McidInfo Info
		{
			get;
			private set;
		}

		public McidEventArgs(McidInfo info)
		{
			Info = info;
		}
	}
}
