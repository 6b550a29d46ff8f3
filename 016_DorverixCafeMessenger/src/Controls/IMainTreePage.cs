/*
 * A control page that adds a settable name-sort switch and a read-only flag for whether that
 * switch is available.
 */
using System;

namespace Dorverix.CafeMessenger.Controls
{
	internal interface IMainTreePage : IMainControlPage, IMainPage, IDisposable
	{
		bool UseNameSort { get; set; }

		bool UseNameSortEnabled { get; }
	}
}
