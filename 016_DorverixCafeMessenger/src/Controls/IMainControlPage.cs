/*
 * A main page whose selected users come back as DataRow objects, and which must be disposed.
 */
using System;
using System.Data;

namespace Dorverix.CafeMessenger.Controls
{
	internal interface IMainControlPage : IMainPage, IDisposable
	{
		DataRow[] SelectedUsers { get; }
	}
}
