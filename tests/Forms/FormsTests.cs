using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.Windows.Forms;
using Xunit;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace CafeMessenger.Tests.Forms
{
    /// <summary>
    /// The main window's login control and organisation tree, as frmMain and MainTreePage use them.
    /// </summary>
    public class FormsTests
    {
        private static void PumpUntil(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void LoginControl_RefusesAnEmptyId_AndLogsInThroughTheProgramsCommand()
        {
            MessengerServer server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            server.Start(0);
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            try
            {
                using (SystemLoader loader = new SystemLoader(false))
                using (Form main = new Form())
                using (LoginControl login = new LoginControl())
                {
                    SystemLoader.SiteInfo.Server.SetCafe("127.0.0.1", server.Port.ToString());
                    main.Controls.Add(login);
                    IntPtr handle = main.Handle;
                    bool loggedIn = false;
                    DataManager.LoginSuccess += (s, e) => loggedIn = true;
                    loader.Start();
                    // As frmMain does once the system has loaded.
                    ActionManager.SetForm(main, new object[] { login });

                    login.ExtrenalLoginRequest(" ", "kim1234", LoginType.Default);
                    PumpUntil(() => SystemLoader.CafeCommand.CommandClient.IsConnected, 1);
                    Assert.False(SystemLoader.CafeCommand.CommandClient.IsConnected);

                    login.ExtrenalLoginRequest("kim", "kim1234", LoginType.Default);
                    PumpUntil(() => loggedIn, 10);

                    Assert.True(loggedIn);
                    Assert.Equal("KIM", MyInfo.Instance.ID);
                    try
                    {
                        SystemLoader.CafeCommand.CommandClient.Close();
                    }
                    catch (TypeLoadException)
                    {
                        // The disconnect logs out, which closes the chat windows; under Mono their
                        // WPF host (WindowsFormsIntegration) cannot load.
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void OrganizationTree_HangsGroupsUnderTheirParentAndUsersUnderTheirGroup_AndSelectsOneNode()
        {
            GroupTable groups = new GroupTable();
            groups.Rows.Add((byte)2, 23, "Sales", 22, -1, 0, 1);
            groups.Rows.Add((byte)2, 24, "Seoul", 23, -1, 0, 0);
            UserTable users = new UserTable();
            DataRow kim = users.NewRow();
            kim[UserTable.COL_USER_ID] = "kim";
            kim[UserTable.COL_USER_NM] = "Kim";
            kim[UserTable.COL_GROUP_ID] = 23;
            kim[UserTable.COL_USER_TYPE] = (byte)1;
            users.Rows.Add(kim);

            using (OrganizationTreeView tree = new OrganizationTreeView())
            {
                tree.Initialize();
                tree.IsDisplayClientCount = true;
                tree.GroupTopValue = 22;
                tree.GroupRootValue = 22;
                tree.SetData(groups, users);
                tree.DataBind();

                Assert.Single(tree.Nodes);
                TreeNode sales = tree.Nodes[0];
                Assert.Equal("Sales (1)", tree.GetNodeText(sales));
                Assert.Contains(sales.Nodes.Cast<TreeNode>(), n => n.NodeType == TreeNodeType.Group && tree.GetNodeText(n) == "Seoul");
                TreeNode kimNode = sales.Nodes.Cast<TreeNode>().Single(n => n.NodeType == TreeNodeType.Item && n.RefDataRow == kim);

                // Without multi-select the pages read the selected user from SelectedNodes.
                sales.IsExpanded = true;
                tree.SelectedIndex = tree.GetDataIndex(kimNode);
                Assert.Same(kimNode, tree.SelectedNodes.Single());
            }
        }
    }
}
