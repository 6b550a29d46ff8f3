using System;

namespace Dorverix.Log
{
	/// <summary>
	/// A log sink that a network client writes its messages to: plain text, or a log message
	/// object that formats itself through ToString.
	/// </summary>
	public interface ILog
	{
		void Write(string msg);
		void Write(object message);
	}
}
