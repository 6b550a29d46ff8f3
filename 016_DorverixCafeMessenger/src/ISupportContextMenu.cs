/*
 * Feeds a context menu: a condition string, the selected users, group data, custom data looked up
 * by action name, and an action callback.
 */
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger
{
	internal interface ISupportContextMenu
	{
		string GetCondition();

		UserInfo[] GetSelectedUserInfo();

		object GetGroupInfos();

		bool HasCustomData(string action);

		object GetCustomData(string action);

		void ActionProc(object sender, ActionEventArgs e);
	}
}
