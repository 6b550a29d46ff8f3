/*
 * An action handler with Initialize, LoginSuccess, and Logout hooks, Proc for dispatching actions,
 * SetForm for binding a control to destinations, and BeginInvoke.
 */
using System;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Manager
{
	internal interface IActionHandler
	{
		void Initialize();

		void LoginSuccess();

		void Logout();

		void Proc(object sender, ActionEventArgs e);

		void SetForm(Control form, object[] dests);

		IAsyncResult BeginInvoke(Delegate method, params object[] args);
	}
}
