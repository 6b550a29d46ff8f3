/*
 * Builds JSON requests for contact groups and users and turns the server's replies into events on
 * Manager. Each request method fills a JsonObjectCollection (or an anonymous object for user
 * join), wraps it with a header from CreateHeader in a Command that also holds the calling
 * control, and passes it to SendCommand. Each response handler reads the reply data on success. On
 * failure it looks up the sent Command through Manager.GetCommandItem(e.UniqueID) and rebuilds the
 * item from the request JSON, so subscribers still learn what was attempted. The handler then
 * raises the matching Manager event with the success flag and sets e.Handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.Net.Json;

using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
    {
        #region - Command.Contacts -

        private sealed partial class Contacts : CafeCommandBase.Base
        {
            #region - 그룹관리 -

            /// <summary>
            /// 그룹추가.
            /// </summary>
            private void GroupAddResponse(InternalCommandEventArgs e)
            {
                // The item starts with GroupInfo defaults. If there is no data, the parse yields
                // null or the sent command is not found, subscribers still receive this unfilled
                // item along with the success flag.
                GroupInfo item = new GroupInfo();
                // Add is only a fallback. The success path replaces it with the reply's action
                // value read by JsonValue.ActionType.
                ActionType at = ActionType.Add;

                if (e.Header.ResponseSuccess)
                {
                    if (e.HasData)
                    {
                        // The second argument is a per-call-site tag. "[1]" marks the reply parse
                        // and "[2]" the request parse further down.
                        JsonObjectCollection col = JsonUtil.JsonParser(e.Data, "GroupAddResponse[1]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.GroupName = JsonValue.GroupName(col);
                            item.ParentId = JsonValue.ParentId(col);
                            // The sequence is read with 0 as the fallback argument.
                            item.Sequence = JsonUtil.GetInt32Value(col["seq"], 0);
                            at = JsonValue.ActionType(col);
                        }
                    }
                }
                else
                {
                    // On failure the reply body is not read. Instead the Command stored under the
                    // reply's UniqueID is fetched and its request JSON is parsed, so the event
                    // describes the group the user tried to add.
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd is not null)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(cmd.Data, "GroupAddResponse[2]");

                        if (col is not null)
                        {
                            // GroupId is not read on this path, so it keeps its GroupInfo default.
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupName = JsonValue.GroupName(col);
                            item.ParentId = JsonValue.ParentId(col);
                            at = ActionType.Add;
                        }
                    }
                }

                // The event is raised on every path, including the one with an unfilled item.
                this.OnGroupInfoChanged(e, item, at, e.Header.ResponseSuccess);

                e.Handled = true;
            }

            /// <summary>
            /// 그룹명 변경 요청.
            /// </summary>
            /// <param name="groupId">그룹아이디</param>
            /// <param name="groupName">그룹명</param>
            public void GroupModifyRequest(object control, int groupId, GroupType groupType, string groupName)
            {
                // The header pairs the Request type with this operation's command code and data
                // type. commandData starts empty and is replaced once the JSON is built.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000003u, (CommandDataType)0x82);
                string commandData = string.Empty;

                JsonObjectCollection col = new JsonObjectCollection();
                // The payload has three members. For example, groupId 12 and name "Team" give gTY
                // as the enum's int value, gID 12 and gNM "Team".
                col.Add(new JsonNumericValue("gTY", (int)groupType));
                col.Add(new JsonNumericValue("gID", groupId));
                col.Add(new JsonStringValue("gNM", groupName));

                commandData = col.ToString();
                // The control travels with the command, and the JSON text stays in Command.Data
                // for later lookup by the response handlers.
                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 그룹명 변경 요청.
            /// </summary>
            /// <param name="groupId">그룹아이디</param>
            /// <param name="groupName">그룹명</param>
            public void GroupModifyRequest(object control, int groupId, string groupName)
            {
                // Callers without a group type are treated as Private groups.
                GroupModifyRequest(control, groupId, GroupType.Private, groupName);
            }

            /// <summary>
            /// 그룹명 변경 응답.
            /// </summary>
            private void GroupModifyResonse(InternalCommandEventArgs e)
            {
                GroupInfo item = new GroupInfo();
                // Modify is the fallback. A successful reply overrides it with its own action
                // value.
                ActionType at = ActionType.Modify;

                if (e.Header.ResponseSuccess)
                {
                    if (e.HasData)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(e.Data, "GroupModifyResonse[1]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.GroupName = JsonValue.GroupName(col);
                            item.ParentId = JsonValue.ParentId(col);
                            item.Sequence = JsonUtil.GetInt32Value(col["seq"], 0);
                            at = JsonValue.ActionType(col);
                        }
                    }
                }
                else
                {
                    // The request sent by GroupModifyRequest holds gTY, gID and gNM, so those
                    // three are recovered here. ParentId and Sequence stay at their defaults.
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd is not null)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(cmd.Data, "GroupModifyResonse[2]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.GroupName = JsonValue.GroupName(col);
                            at = ActionType.Modify;
                        }
                    }
                }

                this.OnGroupInfoChanged(e, item, at, e.Header.ResponseSuccess);

                e.Handled = true;
            }

            /// <summary>
            /// 그룹 삭제 요청.
            /// </summary>
            /// <param name="groupIdList">그룹아이디 목록</param>
            public void GroupDeleteRequest(object control, GroupType groupType, int[] groupIdList)
            {
                // Group deletion can target several groups in one command.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000004u, (CommandDataType)0x82);
                string commandData = string.Empty;

                // Each id is turned into text and joined with commas. For example, {4, 9, 12}
                // becomes "4,9,12" and an empty array becomes "". A null array throws at Length.
                string[] arrIDs = new string[groupIdList.Length];

                for (int i = 0; i < groupIdList.Length; i++)
                {
                    arrIDs[i] = groupIdList[i].ToString();
                }

                string strIDs = String.Join(",", arrIDs);

                JsonObjectCollection col = new JsonObjectCollection();
                col.Add(new JsonNumericValue("gTY", (int)groupType));
                // gID is sent as a string here, not a number, and GroupDeleteResponse splits it
                // back apart.
                col.Add(new JsonStringValue("gID", strIDs));

                commandData = col.ToString();
                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 그룹 삭제 요청.
            /// </summary>
            /// <param name="groupIdList">그룹아이디</param>
            public void GroupDeleteRequest(object control, int[] groupIdList)
            {
                // Falls back to Private, like the single-group modify overload.
                this.GroupDeleteRequest(control, GroupType.Private, groupIdList);
            }

            /// <summary>
            /// 그룹 삭제 응답.
            /// </summary>
            private void GroupDeleteResponse(InternalCommandEventArgs e)
            {
                // Delete handles its failure and success paths with one parse, so both the server
                // reply and the original request must carry "gTY" and a comma-separated "gID"
                // string; "aTY" is read from the reply only.
                List<GroupInfo> items = new List<GroupInfo>();
                ActionType at = ActionType.Delete;
                // gTy is assigned only inside the parse block. It is never read outside it.
                GroupType gTy;

                string jsonData = string.Empty;

                // The JSON source is the reply on success and the stored request on failure. Both
                // are parsed the same way below.
                if (e.Header.ResponseSuccess)
                {
                    jsonData = e.Data;
                }
                else
                {
                    // If no command is stored under this UniqueID, jsonData stays empty and the
                    // event fires with an empty array.
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd != null)
                    {
                        jsonData = cmd.Data;
                    }
                }

                if (!String.IsNullOrEmpty(jsonData))
                {
                    // The cast requires the text to be a JSON object at the top level.
                    JObject jo = (JObject)JsonConvert.DeserializeObject(jsonData);

                    gTy = (GroupType)jo["gTY"].Value<byte>();
                    // The request carries no "aTY", so a failed delete keeps the Delete action.
                    if (e.Header.ResponseSuccess)
                        at = (ActionType)jo["aTY"].Value<byte>();
                    // Empty pieces are dropped and non-numeric pieces fail TryParse. For example,
                    // "4,,x,9" yields items for 4 and 9 only, each with the same group type.
                    string[] strIDs = jo["gID"].Value<string>().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int gId;

                    foreach (string strID in strIDs)
                    {
                        gId = -1;

                        if (Int32.TryParse(strID, out gId))
                        {
                            GroupInfo item = new GroupInfo() { GroupType = gTy, GroupId = gId };
                            items.Add(item);
                        }
                    }
                }

                // Goes through the array overload of OnGroupInfoChanged, which reports every
                // deleted group in one event.
                this.OnGroupInfoChanged(e, items.ToArray(), at, e.Header.ResponseSuccess);

                e.Handled = true;
            }

            /// <summary>
            /// 그룹 이동 요청.
            /// </summary>
            /// <param name="groupId">그룹아이디</param>
            /// <param name="parentId">상위그룹아이디</param>
            public void GroupMoveRequest(object control, int groupId, int parentId)
            {
                // gTY is always sent as 3 here, whatever the group. pID is the new parent the
                // group moves under.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000005u, (CommandDataType)0x82);
                string commandData = string.Empty;

                JsonObjectCollection col = new JsonObjectCollection();
                col.Add(new JsonNumericValue("gTY", 3));
                col.Add(new JsonNumericValue("gID", groupId));
                col.Add(new JsonNumericValue("pID", parentId));

                commandData = col.ToString();
                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 그룹 이동 응답.
            /// </summary>
            private void GroupMoveResponse(InternalCommandEventArgs e)
            {
                GroupInfo item = new GroupInfo();
                // Move is the fallback. A successful reply overrides it with its own action value.
                ActionType at = ActionType.Move;

                if (e.Header.ResponseSuccess)
                {
                    if (e.HasData)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(e.Data, "GroupMoveResponse[1]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.ParentId = JsonValue.ParentId(col);
                            at = JsonValue.ActionType(col);
                        }
                    }
                }
                else
                {
                    // The move request carries no group name, so the failure path recovers only
                    // type, id and parent id, and GroupName stays at its default.
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd is not null)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(cmd.Data, "GroupMoveResponse[2]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.ParentId = JsonValue.ParentId(col);
                            at = ActionType.Move;
                        }
                    }
                }

                this.OnGroupInfoChanged(e, item, at, e.Header.ResponseSuccess);

                e.Handled = true;
            }

            private void OnGroupListRecevied(DataTableEventArgs e)
            {
                // With no subscribers the null-conditional call does nothing.
                Manager.GroupListRecevied?.Invoke(Manager, e);
            }

            /// <summary>
            /// 변경된 그룹아이이템 이벤트 발생.
            /// </summary>
            /// <param name="e">이벤트 인수</param>
            /// <param name="info">그룹정보</param>
            /// <param name="actionType">작업타입</param>
            /// <param name="success">성공여부</param>
            private void OnGroupInfoChanged(InternalCommandEventArgs e, GroupInfo info, ActionType actionType, bool success)
            {
                // The event is raised only when a subscriber is attached. It carries the reply's
                // response code, whose "e1" tells of a group name that is taken.
                if (Manager.GroupInfoChanged is not null)
                {
                    // The as cast yields null when the header is not a CommandHeaderVer6, and
                    // ResponseCode is then null.
                    GroupEventArgs eventArg = new GroupEventArgs(info, actionType, success) { ResponseCode = (e.Header as CommandHeaderVer6)?.ResponseCode };

                    Manager.GroupInfoChanged(Manager, eventArg);
                }
            }

            /// <summary>
            /// 변경된 그룹아이템들 이벤트 발생.
            /// </summary>
            /// <param name="e">이벤트 인수</param>
            /// <param name="infoList">그룹정보 목록</param>
            /// <param name="actionType">작업타입</param>
            /// <param name="success">성공여부</param>
            private void OnGroupInfoChanged(InternalCommandEventArgs e, GroupInfo[] infoList, ActionType actionType, bool success)
            {
                if (Manager.GroupInfoChanged is not null)
                {
                    // Unlike the single-item overload, ResponseCode is not set on these event
                    // arguments.
                    GroupEventArgs eventArg = new GroupEventArgs(infoList, actionType, success);

                    Manager.GroupInfoChanged(Manager, eventArg);
                }
            }
            #endregion

            #region - 그룹관리[그룹합치기] -

            /// <summary>
            /// 그룹합치기 요처.
            /// </summary>
            /// <param name="control">이벤트발생 컨트롤</param>
            /// <param name="gId">그룹아이디</param>
            /// <param name="gTy">그룹타입</param>
            /// <param name="gId_Ty">그룹합치의 대상이 되는 그룹아이디,그룹타입 배열</param>
            public void GroupJoinRequest(object control, int gId, GroupType gTy, string[] gId_Ty)
            {
                // Group merge sends the destination group and the groups folded into it in one
                // request.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000017u, (CommandDataType)0x82);
                string commandData = String.Empty;

                // The elements are joined as given. For example, {"a", "b"} becomes "a,b", so each
                // element's inner format is up to the caller.
                string groups = string.Join(",", gId_Ty);

                JsonObjectCollection col = new JsonObjectCollection();
                col.Add(new JsonNumericValue("gID", gId));
                col.Add(new JsonNumericValue("gTY", (int)gTy));
                col.Add(new JsonStringValue("groups", groups));

                commandData = col.ToString();
                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 그룹합치기 응답.
            /// </summary>
            private void GroupJoinResponse(InternalCommandEventArgs e)
            {
                // JoinFailedGroups is only assigned when the reply holds a failed-groups array.
                // Otherwise it keeps the GroupJoinEventArgs default.
                GroupJoinEventArgs arg = new GroupJoinEventArgs();

                // Only a successful reply that carries data counts as success. A success reply
                // without data goes to the failure branch.
                if (e.Header.ResponseSuccess && e.HasData)
                {
                    JsonObjectCollection col = JsonUtil.JsonParser(e.Data, "GroupJoinResponse");

                    if (col is not null)
                    {
                        JsonObject obj = col["faildGrps"];

                        // The list is built only when the value's runtime type name matches
                        // JsonArrayCollection. Any other shape skips it, and the destination id
                        // and type are still read.
                        if (obj is not null && string.Compare(obj.GetType().Name, typeof(JsonArrayCollection).Name) == 0)
                        {
                            JsonArrayCollection jac = (JsonArrayCollection)col["faildGrps"];

                            int gId = -1;
                            string gNm = string.Empty;
                            string msg = string.Empty;

                            List<GroupJoinEventArgs.FailedGroupInfo> list = new List<GroupJoinEventArgs.FailedGroupInfo>();

                            // Each array element is cast to JsonObjectCollection by the foreach,
                            // so an element of another type throws.
                            foreach (JsonObjectCollection group in jac)
                            {
                                gId = JsonValue.GroupId(group);
                                gNm = JsonValue.GroupName(group);
                                // The previous entry's message is passed as the fallback argument,
                                // so msg carries over between loop iterations.
                                msg = JsonUtil.GetStringValue(group["msg"], msg);

                                list.Add(new GroupJoinEventArgs.FailedGroupInfo(gId, gNm, msg));
                            }

                            arg.JoinFailedGroups = list;
                        }

                        arg.DestGroupId = JsonValue.GroupId(col);
                        arg.DestGroupType = JsonValue.GroupType(col);
                    }
                    // Success is set even when the parse returned null, leaving the destination
                    // fields at their defaults.
                    arg.Success = true;
                }
                else
                {
                    arg.Success = false;
                }

                if (Manager.GroupJoinCompleted is not null)
                {
                    // Unlike the group and user events in this class, the sender here is this
                    // Contacts instance rather than Manager.
                    Manager.GroupJoinCompleted(this, arg);
                }

                e.Handled = true;
            }

            /// <summary>
            /// 그룹합치기 완료 이벤트.
            /// </summary>
            /// <param name="e">이벤트 인수</param>
            private void OnGroupJoinCompleted(GroupJoinEventArgs e)
            {
            }

            #endregion

            #region - 그룹별사용자관리 -

            /// <summary>
            /// 사용자추가.
            /// 그룹에 포함된 사용자를 동시에 추가.
            /// </summary>
            /// <param name="userIdList">사용자아이디 목록</param>
            /// <param name="parentId">부모그룹아이디</param>    
            public void UserJoinRequest(object control, string[] userIdList, int parentId)
            {
                // Adds several users to one parent group in a single command.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000011u, (CommandDataType)0x82);
                string commandData = string.Empty;

                string uIds = String.Join(",", userIdList);

                // Newtonsoft serializes the anonymous object. For example, {"u1","u2"} with
                // parentId 7 gives {"uID":"u1,u2","pID":7}.
                var col = new { uID = uIds, pID = parentId };

                commandData = JsonConvert.SerializeObject(col);

                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 사용자추가 응답.
            /// </summary>
            private void UserJoinResponse(InternalCommandEventArgs e)
            {
                // On failure the list stays empty, so subscribers get an empty array along with
                // the failure flag and response code.
                List<UserInfo> items = new List<UserInfo>();
                int groupId;
                ActionType at = ActionType.Add;

                if (e.Header.ResponseSuccess)
                {
                    // The success path reads the stored request rather than the reply, so the user
                    // ids and group come from what was sent.
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd is not null)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(cmd.Data, "UserJoinResponse[3]");

                        if (col is not null)
                        {
                            // The request built by UserJoinRequest has "uID" and "pID", the group
                            // the users join.
                            groupId = JsonUtil.GetInt32Value(col["pID"], -1);
                            string strUIds = JsonUtil.GetStringValue(col["uID"]);
                            at = ActionType.Add;
                            // Empty pieces are dropped. For example, "u1,,u2" with pID 7 gives two
                            // UserInfo items, u1 and u2, both with GroupId 7.
                            string[] uIds = strUIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string uId in uIds)
                            {
                                UserInfo item = new UserInfo() { GroupId = groupId, ID = uId };
                                items.Add(item);
                            }
                        }
                    }
                }

                // The direct cast requires the header to be a CommandHeaderVer6 and throws
                // otherwise. The response code is passed on both success and failure.
                this.OnUserJoinCompleted(e.Header, items.ToArray(), at, e.Header.ResponseSuccess, ((CommandHeaderVer6)e.Header).ResponseCode);

                e.Handled = true;
            }

            /// <summary>
            /// 변경된 사용자아이템 이벤트 발생.
            /// </summary>
            /// <param name="header">명령헤더</param>
            /// <param name="info">사용자정보</param>
            /// <param name="actionType">작업타입</param>
            /// <param name="success">성공여부</param>
            private void OnUserJoinCompleted(ICommandHeader header, UserInfo info, ActionType actionType, bool success, string failCode)
            {
                if (Manager.UserJoinCompleted is not null)
                {
                    // The single-user overload wraps one UserInfo with the header and action type.
                    UserEventArgs eventArg = new UserEventArgs(header, info, actionType);

                    Manager.UserJoinCompleted(Manager, eventArg);
                }
            }

            /// <summary>
            /// 변경된 사용자아이템 이벤트 발생.
            /// </summary>
            /// <param name="e">이벤트 인수</param>
            /// <param name="infos">사용자정보</param>
            /// <param name="actionType">작업타입</param>
            /// <param name="success">성공여부</param>
            private void OnUserJoinCompleted(ICommandHeader e, UserInfo[] infos, ActionType actionType, bool success, string failCode)
            {
                if (Manager.UserJoinCompleted is not null)
                {
                    // The array overload reports every joined user in one event.
                    UserEventArgs eventArg = new UserEventArgs(e, infos, actionType);

                    Manager.UserJoinCompleted(Manager, eventArg);
                }
            }
            #endregion

            #region - 사용자관리 -

            /// <summary>
            /// 사용자추가 요청.
            /// </summary>
            /// <param name="userName">사용자명</param>
            /// <param name="groupId">부모그룹아이디</param>
            /// <param name="groupName">부모그룹명</param>
            /// <param name="companyName">회사명</param>
            /// <param name="dept">부서명</param>
            /// <param name="position">직급</param>
            /// <param name="business">담당업무</param>
            /// <param name="tel1">사무실전화번호</param>
            /// <param name="tel2">집전화</param>
            /// <param name="mob1">휴대폰번호</param>
            /// <param name="email1">이메일</param>
            /// <param name="email2">이메일2</param>
            /// <param name="fax1">팩스번호</param>
            /// <param name="memo">메모</param>
            /// <param name="picture">사진</param>
            public void UserAddRequest(object control, string userName, int groupId, string groupName, string companyName, string dept, string position
                                       , string business, string tel1, string tel2, string mob1, string email1, string email2, string fax1, string memo, string picture)
            {
                // Creates a single contact user with full profile fields under a parent group.
                ICommandHeader commandHeader = CreateHeader(CommandType.Request, 0x03000012u, (CommandDataType)0x82);
                string commandData = string.Empty;

                JsonObjectCollection col = new JsonObjectCollection();
                // gTY is always 3 and uTY always 2 for this request. All profile fields are sent
                // as strings, including the picture.
                col.Add(new JsonNumericValue("gTY", 3));
                col.Add(new JsonStringValue("uNM", userName));
                col.Add(new JsonNumericValue("gID", groupId));
                col.Add(new JsonStringValue("gNM", groupName));
                col.Add(new JsonStringValue("cNM", companyName));
                col.Add(new JsonStringValue("dept", dept));
                col.Add(new JsonStringValue("poz", position));
                col.Add(new JsonStringValue("biz", business));
                col.Add(new JsonStringValue("tel1", tel1));
                col.Add(new JsonStringValue("tel2", tel2));
                col.Add(new JsonStringValue("mob1", mob1));
                col.Add(new JsonStringValue("eml1", email1));
                col.Add(new JsonStringValue("eml2", email2));
                col.Add(new JsonStringValue("fax1", fax1));
                col.Add(new JsonStringValue("memo", memo));
                col.Add(new JsonStringValue("pic", picture));
                col.Add(new JsonNumericValue("uTY", 2));

                commandData = col.ToString();
                Command command = new Command(control, commandHeader, commandData);
                SendCommand(command);
            }

            /// <summary>
            /// 사용자추가 응답.
            /// </summary>
            private void UserAddResponse(InternalCommandEventArgs e)
            {
                // The item starts with UserInfo defaults and is filled from the reply on success
                // or from the stored request on failure.
                UserInfo item = new UserInfo();
                ActionType at = ActionType.Add;

                if (e.Header.ResponseSuccess)
                {
                    if (e.HasData)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(e.Data, "UserAddResponse[1]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            // Only the success path fills ID, because the request built by
                            // UserAddRequest has no user-id key. rID is read on both paths.
                            item.ID = JsonValue.UserId(col);
                            item.RefID = JsonUtil.GetStringValue(col["rID"]);
                            item.Name = JsonValue.UserName(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.GroupName = JsonValue.GroupName(col);
                            item.CompanyName = JsonValue.CorperateName(col);
                            item.Department = JsonValue.Department(col);
                            item.Position = JsonValue.Position(col);
                            item.Business = JsonValue.Business(col);
                            item.Telephone1 = JsonValue.Telephone1(col);
                            item.Telephone2 = JsonValue.Telephone2(col);
                            item.MobileNo = JsonValue.MobileNo(col);
                            item.Email1 = JsonValue.Email1(col);
                            item.Email2 = JsonValue.Email2(col);
                            item.Fax1 = JsonUtil.GetStringValue(col["fax1"]);
                            item.Memo = JsonValue.Memo(col);
                            item.Picture = JsonValue.Picture(col);
                            // Here seq is read without an explicit fallback argument, whereas the
                            // failure path passes 0.
                            item.Seq = JsonUtil.GetInt32Value(col["seq"]);
                            // The uTY value is read as a byte and cast to UserType.
                            item.UserType = (UserType)JsonUtil.GetByteValue(col["uTY"]);
                            at = JsonValue.ActionType(col);
                        }
                    }
                }
                else
                {
                    Command cmd = Manager.GetCommandItem(e.UniqueID);

                    if (cmd is not null)
                    {
                        JsonObjectCollection col = JsonUtil.JsonParser(cmd.Data, "UserAddResponse[2]");

                        if (col is not null)
                        {
                            item.GroupType = JsonValue.GroupType(col);
                            // The fields mirror the keys UserAddRequest wrote, so the failure
                            // event shows the profile the user tried to add.
                            item.RefID = JsonUtil.GetStringValue(col["rID"]);
                            item.Name = JsonValue.UserName(col);
                            item.GroupId = JsonValue.GroupId(col);
                            item.GroupName = JsonValue.GroupName(col);
                            item.CompanyName = JsonValue.CorperateName(col);
                            item.Department = JsonValue.Department(col);
                            item.Position = JsonValue.Position(col);
                            item.Business = JsonValue.Business(col);
                            item.Telephone1 = JsonValue.Telephone1(col);
                            item.Telephone2 = JsonValue.Telephone2(col);
                            item.MobileNo = JsonValue.MobileNo(col);
                            item.Email1 = JsonValue.Email1(col);
                            item.Email2 = JsonValue.Email2(col);
                            item.Fax1 = JsonUtil.GetStringValue(col["fax1"]);
                            item.Memo = JsonValue.Memo(col);
                            item.Picture = JsonValue.Picture(col);
                            item.Seq = JsonUtil.GetInt32Value(col["seq"], 0);
                            item.UserType = (UserType)JsonUtil.GetByteValue(col["uTY"]);
                            at = ActionType.Add;
                        }
                    }
                }

                // The outcome goes to OnUserInfoChanged with the header, the item, the action and
                // the success flag.
                this.OnUserInfoChanged(e.Header, item, at, e.Header.ResponseSuccess);

                e.Handled = true;
            }
            #endregion
        }

        #endregion
    }
}
