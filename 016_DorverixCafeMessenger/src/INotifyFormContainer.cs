/*
 * Exposes the list of notify form ids that a container holds.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger
{
	internal interface INotifyFormContainer
	{
		List<int> NotifyFormIdList { get; }
	}
}
