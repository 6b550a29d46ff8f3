using System;
using System.Collections.Generic;
using System.Data;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Data;
using Dorverix.Net.Json;
using Dorverix.Windows.Forms;

using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand
    {
        /// <summary>
        /// The user requests of the contacts group that CafeCommand.Contacts.cs does not hold,
        /// the aliases, and the dispatcher of the group's replies.
        /// </summary>
        private sealed partial class Contacts
        {
            public void UserModifyRequest(object control, UserInfo user)
            {
                JsonObjectCollection json = UserJson(user);
                json.Add(new JsonStringValue("uID", user.ID));
                Manager.Send(control, CommandCode.UserModify, json);
            }

            public void UserDeleteRequest(object control, string[] userIdList)
            {
                Manager.Send(control, CommandCode.UserDelete, Json("uID", userIdList ?? new string[0]));
            }

            /// <summary>
            /// Moves the groups and users of the nodes under the target group node; each source
            /// is {"type":0 for a group or 1 for a user,"id":..}. The target's row may stand
            /// outside a table (the root node of go_root), so its id is read from the row itself.
            /// </summary>
            public void UserMoveRequest(object control, TreeNodeMoveEventArgs args)
            {
                DataRow target = args.TargetNode.RefDataRow;
                List<UserMoveEventArgs.SourceValue> sources = new List<UserMoveEventArgs.SourceValue>();
                foreach (TreeNode node in args.Nodes)
                {
                    if (node.RefDataRow == null)
                        continue;
                    bool isGroup = node.NodeType == TreeNodeType.Group;
                    sources.Add(new UserMoveEventArgs.SourceValue()
                    {
                        type = (byte)(isGroup ? 0 : 1),
                        id = isGroup ? node.RefDataRow.GetInt32("gID", -1).ToString() : node.RefDataRow.GetString("uID"),
                    });
                }
                Manager.Send(control, CommandCode.UserMove, new MoveData()
                {
                    gTY = target.GetByte("gTY", (byte)GroupType.Personal),
                    gID = target.IsNull("gID") ? -1 : Convert.ToInt32(target["gID"]),
                    source = sources,
                });
            }

            /// <summary>
            /// Adds many personal contacts at once (an address book import); the reply lists the
            /// added users as XML.
            /// </summary>
            public void UserAddRangeRequest(object control, List<UserInfo> users)
            {
                List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
                foreach (UserInfo user in users)
                {
                    Dictionary<string, object> item = new Dictionary<string, object>();
                    foreach (JsonObject value in UserJson(user))
                        item[value.Name] = value.GetValue();
                    list.Add(item);
                }
                Manager.Send(control, CommandCode.UserAddRange, new Dictionary<string, object>() { { "users", list } });
            }

            public void ManageAliasRequest(object control, string userId, string alias, ActionType action)
            {
                Manager.Send(control, CommandCode.ManageAlias, Json("uID", userId, "aliasNM", alias, "aTY", action));
            }

            private static JsonObjectCollection UserJson(UserInfo user)
            {
                return Json("gTY", 3, "uNM", user.Name, "gID", user.GroupId, "gNM", user.GroupName, "cNM", user.CompanyName,
                    "dept", user.Department, "poz", user.Position, "biz", user.Business, "tel1", user.Telephone1, "tel2", user.Telephone2,
                    "mob1", user.MobileNo, "eml1", user.Email1, "eml2", user.Email2, "fax1", user.Fax1, "memo", user.Memo,
                    "pic", user.Picture, "uTY", (byte)UserType.Personal);
            }

            private void OnUserInfoChanged(Core.Commands.ICommandHeader header, UserInfo info, ActionType actionType, bool success)
            {
                Manager.Raise(Manager.UserInfoChanged, new UserEventArgs(header, info, actionType) { Success = success });
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.GetGroupList:
                        GetGroupListResponse(e);
                        break;
                    case CommandCode.GroupAdd:
                        GroupAddResponse(e);
                        break;
                    case CommandCode.GroupMidfy:
                        GroupModifyResonse(e);
                        break;
                    case CommandCode.GroupDelete:
                        GroupDeleteResponse(e);
                        break;
                    case CommandCode.GroupMove:
                        GroupMoveResponse(e);
                        break;
                    case CommandCode.GroupJoin:
                        GroupJoinResponse(e);
                        break;
                    case CommandCode.UserJoin:
                        UserJoinResponse(e);
                        break;
                    case CommandCode.UserAdd:
                        UserAddResponse(e);
                        break;
                    case CommandCode.UserModify:
                        UserChangeResponse(e, ActionType.Modify);
                        break;
                    case CommandCode.UserDelete:
                        UserChangeResponse(e, ActionType.Delete);
                        break;
                    case CommandCode.UserMove:
                        UserMoveResponse(e);
                        break;
                    case CommandCode.UserAddRange:
                        UserAddRangeResponse(e);
                        break;
                    case CommandCode.NotifyAlias:
                        e.Handled = true;
                        // DataManager reads the user id and the alias of each row of the table "Alias".
                        DataTable aliases = new DataTable("Alias");
                        aliases.Columns.Add("uID");
                        aliases.Columns.Add("alias");
                        FillTable(this, e, aliases, "users", "user");
                        Manager.Raise(Manager.NotifyAliasReceived, new DataTableEventArgs(e.Tag, GroupType.Common, -1, aliases));
                        break;
                    case CommandCode.ManageAlias:
                        CommandEventArgs alias = new CommandEventArgs(e.Header);
                        Command command = Manager.Request(e);
                        Manager.Complete(e, alias);
                        // DataManager reads the alias back from the request as { uID, aliasNM, (byte)aTY }.
                        JObject request = command == null ? null : JObject.Parse(command.Data);
                        alias.Tag = request == null ? null : new object[] { (string)request["uID"], (string)request["aliasNM"], (byte)request["aTY"] };
                        Manager.Raise(Manager.UserAliasModifyCompleted, alias);
                        break;
                }
            }

            /// <summary>
            /// Modify and delete replies are read from the request: the changed user, or the ids
            /// deleted.
            /// </summary>
            private void UserChangeResponse(InternalCommandEventArgs e, ActionType action)
            {
                Command command = Manager.Request(e);
                List<UserInfo> users = new List<UserInfo>();
                JsonObjectCollection json = command == null ? null : JsonUtil.JsonParser(command.Data, "CafeCommand.UserChangeResponse");
                if (json != null && action == ActionType.Delete)
                {
                    foreach (string id in JsonValue.UserId(json).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        users.Add(new UserInfo() { ID = id, UserType = UserType.Personal });
                }
                else if (json != null)
                {
                    users.Add(new UserInfo()
                    {
                        ID = JsonValue.UserId(json), Name = JsonValue.UserName(json), GroupId = JsonValue.GroupId(json), GroupName = JsonValue.GroupName(json),
                        CompanyName = JsonValue.CorperateName(json), Department = JsonValue.Department(json), Position = JsonValue.Position(json),
                        Business = JsonValue.Business(json), Telephone1 = JsonValue.Telephone1(json), Telephone2 = JsonValue.Telephone2(json),
                        MobileNo = JsonValue.MobileNo(json), Email1 = JsonValue.Email1(json), Email2 = JsonValue.Email2(json),
                        Fax1 = JsonUtil.GetStringValue(json["fax1"]), Memo = JsonValue.Memo(json), Picture = JsonValue.Picture(json), UserType = UserType.Personal,
                    });
                }
                UserEventArgs args = new UserEventArgs(e.Header, users.ToArray(), action);
                Manager.Raise(Manager.UserInfoChanged, Manager.Complete(e, args));
            }

            private void UserMoveResponse(InternalCommandEventArgs e)
            {
                Command command = Manager.Request(e);
                MoveData move = null;
                if (command != null)
                    move = JsonConvert.DeserializeObject<MoveData>(command.Data);
                if (move == null)
                    move = new MoveData() { gID = -1, source = new List<UserMoveEventArgs.SourceValue>() };
                UserMoveEventArgs args = new UserMoveEventArgs((GroupType)move.gTY, move.gID, move.source.ToArray());
                args.Success = e.Header.ResponseSuccess;
                Manager.Raise(Manager.UserMoveCompleted, Manager.Complete(e, args));
            }

            private void UserAddRangeResponse(InternalCommandEventArgs e)
            {
                Command command = Manager.Request(e);
                e.Handled = true;
                UserTable users = new UserTable() { CaseSensitive = true };
                if (e.Header.ResponseSuccess && FillTable(this, e, users, "users", "user"))
                {
                    // The contacts are added to one group (the import's), which the trees refresh.
                    int groupId = users.Rows.Count == 0 ? -1 : (int)users.Rows[0][UserTable.COL_GROUP_ID];
                    Manager.Raise(Manager.UserAddRangeCompleted, new DataTableEventArgs(command == null ? null : command.Owner, GroupType.Personal, groupId, users));
                }
                else
                {
                    CommandEventArgs result = Manager.Complete(e, new CommandEventArgs(e.Header));
                    Manager.Raise(Manager.UserAddRangeFailure, new Core.ErrorEventArgs(Log.LogCategory.Data, Log.LogCode.Error, result.ErrorMessage));
                }
            }

            /// <summary>
            /// Body of a move: the destination group and what is moved into it.
            /// </summary>
            private sealed class MoveData
            {
                public byte gTY { get; set; }
                public int gID { get; set; }
                public List<UserMoveEventArgs.SourceValue> source { get; set; }
            }
        }
    }
}
