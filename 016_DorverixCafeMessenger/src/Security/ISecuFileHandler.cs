/*
 * Start takes a SecuFileEventArgs, and results are reported through a Completed event that uses
 * the same args type.
 */
using System;

namespace Dorverix.CafeMessenger.Security
{
	internal interface ISecuFileHandler
	{
		event EventHandler<SecuFileEventArgs> Completed;

		void Start(SecuFileEventArgs info);
	}
}
