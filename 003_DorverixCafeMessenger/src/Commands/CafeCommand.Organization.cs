using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Net.Json;

using static Dorverix.CafeMessenger.LogUtil;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand
    {
        /// <summary>
        /// The requests of the organization group that Organization.cs does not hold, and the
        /// dispatcher of its replies.
        /// </summary>
        private sealed partial class Organization
        {
            public void GetOrgSeatMapRequest(object control, int gID, GroupType gTY)
            {
                Manager.Send(control, CommandCode.GetOrgSeatMap, Json("gID", gID, "gTY", gTY), null, CommandType.Organization);
            }

            public void GetMyChatExportDataRequest(object control)
            {
                Manager.Send(control, CommandCode.GetMyChatExportData, null, null, CommandType.Organization);
            }

            public void UploadMyChatDataRequest(object control, string myChatXML)
            {
                Manager.Send(control, CommandCode.UploadMyChatData, Json("data", myChatXML), null, CommandType.Organization);
            }

            public void GetSearchGroupList(object control, byte schGrpType)
            {
                Manager.Send(control, CommandCode.GetSearchGroupList, Json("schGrpTY", schGrpType), null, CommandType.Organization);
            }

            public void GetSearchOptionList(object control, byte schOptTy, string schTxt)
            {
                Manager.Send(control, CommandCode.GetSearchOptionList, Json("schOptTY", schOptTy, Field.Search, schTxt), null, CommandType.Organization);
            }

            public void GetAdvancedSearchList(object control, byte schTy, string[] dutyCds, string[] teamCds, string[] posLvs, string[] posCds, string[] samuCds, string[] grpIds, string idFrom, string idTo, string schTxt)
            {
                Manager.Send(control, CommandCode.GetAdvancedSearchList, Json("schTY", schTy, "dutyCds", dutyCds ?? new string[0], "teamCds", teamCds ?? new string[0],
                    "posLvs", posLvs ?? new string[0], "posCds", posCds ?? new string[0], "samuCds", samuCds ?? new string[0], "grpIds", grpIds ?? new string[0],
                    "idFrom", idFrom, "idTo", idTo, Field.Search, schTxt), null, CommandType.Organization);
            }

            public void SetAllowChatUserListRequest(object control, byte allowType, string[] uIds)
            {
                Manager.Send(control, CommandCode.SetAllowChatUserList, Json("allowTY", allowType, Field.UserID, uIds ?? new string[0]), null, CommandType.Organization);
            }

            public void GetAllowChatUserListRequest(object control)
            {
                Manager.Send(control, CommandCode.GetAllowChatUserList, null, null, CommandType.Organization);
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.GetUserList:
                        GetUserListResponse(e);
                        break;
                    case CommandCode.ExpandSearch:
                        ExpandSearchResponse(e);
                        break;
                    case CommandCode.GetUserDetailInfo:
                        GetUserDetailInfoResponse(e);
                        break;
                    case CommandCode.SetUserMemo:
                        SetUserMemoResponse(e);
                        break;
                    case CommandCode.DeleteUser:
                        DeleteUserResponse(e);
                        e.Handled = true;
                        break;
                    case CommandCode.SetFloating:
                        SetFloatingResponse(e);
                        break;
                    case CommandCode.NotifyBossList:
                        e.Handled = true;
                        GroupTable bossGroups = new GroupTable();
                        UserTable bosses = new UserTable() { CaseSensitive = true };
                        FillTable(this, e, bossGroups, "grps", "grp");
                        FillTable(this, e, bosses, "users", "user");
                        Manager.Raise(Manager.BossListReceived, new DataTableEventArgs(e.Tag, GroupType.Common, -1, bossGroups, bosses));
                        break;
                    case CommandCode.GetOrgSeatMap:
                        JsonObjectCollection seat = Body(e, "CafeCommand.GetOrgSeatMap") ?? new JsonObjectCollection();
                        Manager.Raise(Manager.OrgSeatMapCompleted, Manager.Complete(e, new OrgSeatMapEventArgs(e.Header.ResponseSuccess,
                            JsonValue.GroupId(seat), (GroupType)JsonUtil.GetByteValue(seat["gTY"]), JsonUtil.GetStringValue(seat["url"]))));
                        break;
                    case CommandCode.GetMyChatExportData:
                        JsonObjectCollection export = Body(e, "CafeCommand.GetMyChatExportData");
                        CommandEventArgs exportArgs = new CommandEventArgs(e.Header);
                        Manager.Complete(e, exportArgs);
                        exportArgs.Tag = export == null ? null : JsonUtil.GetStringValue(export["data"]);
                        Manager.Raise(Manager.GetMyChatExportDataCompleted, exportArgs);
                        break;
                    case CommandCode.UploadMyChatData:
                        Manager.Raise(Manager.UploadMyChatDataCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.GetSearchGroupList:
                        Manager.Raise(Manager.GetSearchGroupListCompleted, Manager.Complete(e, TableArgs(e, new GroupTable(), "grps", "grp")));
                        break;
                    case CommandCode.GetSearchOptionList:
                        Manager.Raise(Manager.GetSearchOptionListCompleted, Manager.Complete(e, TableArgs(e, new UserTable() { CaseSensitive = true }, "users", "user")));
                        break;
                    case CommandCode.GetAdvancedSearchList:
                        Manager.Raise(Manager.GetAdvancedSearchListCompleted, Manager.Complete(e, TableArgs(e, new UserTable() { CaseSensitive = true }, "users", "user")));
                        break;
                    case CommandCode.SetAllowChatUserList:
                    case CommandCode.GetAllowChatUserList:
                        AllowChatUserEventArgs allow = new AllowChatUserEventArgs();
                        allow.Success = e.Header.ResponseSuccess;
                        JsonObjectCollection allowJson = Body(e, "CafeCommand.AllowChatUserList");
                        if (allowJson != null)
                        {
                            allow.AllowChatMode = JsonUtil.GetByteValue(allowJson["allowTY"]);
                            foreach (string id in JsonUtil.GetStringValue(allowJson[Field.UserID]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                allow.AllowUsers.Add(new UserInfo() { ID = id });
                        }
                        Manager.Complete(e, allow);
                        Manager.Raise((CommandCode)e.Header.CommandCode == CommandCode.SetAllowChatUserList ? Manager.SetAllowChatUserListCompleted : Manager.GetAllowChatUserListCompleted, allow);
                        break;
                }
            }

            private DataTableEventArgs TableArgs(InternalCommandEventArgs e, System.Data.DataTable table, string parentNode, string thisNode)
            {
                FillTable(this, e, table, parentNode, thisNode);
                return new DataTableEventArgs(e.Tag, GroupType.Search, -1, table);
            }

            /// <summary>
            /// The action and users are read from the request: {"action":..,"data":[floating users]};
            /// the reply to an add lists the users' rows, which DataManager keeps as floating users.
            /// </summary>
            private void SetFloatingResponse(InternalCommandEventArgs e)
            {
                FloatingEventArgs args = new FloatingEventArgs() { Success = e.Header.ResponseSuccess };
                Command command = Manager.Request(e);
                UserTable users = new UserTable() { CaseSensitive = true };
                if (FillTable(this, e, users, "users", "user"))
                    args.UserTable = users;
                string data = command == null ? null : command.Data;
                if (!string.IsNullOrEmpty(data))
                {
                    try
                    {
                        ActionPayload<ActionType, List<TinyFloatingInfo>> payload = JsonConvert.DeserializeObject<ActionPayload<ActionType, List<TinyFloatingInfo>>>(data);
                        args.ActionType = payload.action;
                        if (payload.data != null)
                            args.Items.AddRange(payload.data);
                    }
                    catch (JsonException ex)
                    {
                        DLog.ERROR("[CafeCommand.Organization.SetFloatingResponse] {0}", ex.Message);
                    }
                }
                Manager.Raise(Manager.SetFloatingCompleted, Manager.Complete(e, args));
            }
        }
    }
}
