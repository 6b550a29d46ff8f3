using System;
using System.Collections.Generic;
using System.Globalization;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.RSS;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand
    {
        #region Telephone event fields
        // Backing fields of the Telephone events (CafeCommand.Phone.cs).
        private EventHandler<PhoneEventArgs> dp, dq, dr, ds, dt, du, dv, dw, dx;
        private EventHandler<DataTableEventArgs> dy;
        private EventHandler dz;
        private EventHandler<NightDutyEventArgs> ea;
        private EventHandler<SoftphoneEventArgs> eb, ec;
        private EventHandler<ConferenceCallEventArgs> ed, ee, ef;
        private EventHandler<CommandEventArgs> eg;
        #endregion

        /// <summary>
        /// Telephone group: calls, transfers, pickups, forwarding, night duty and the softphone.
        /// </summary>
        private sealed class Telephone : Handler
        {
            public Telephone(CafeCommand manager)
                : base(manager)
            {
            }

            public void SetAuditRequest(object control, bool visible)
            {
                Manager.Send(control, CommandCode.SetAudit, Json("act", visible ? 1 : 0));
            }

            public void PhoneCallRequest(object control, string number)
            {
                Manager.Send(control, CommandCode.PhoneCall, Json("tel", number));
            }

            public void HangUpRequest(object control, string cID)
            {
                Manager.Send(control, CommandCode.HangUp, Json("cId", cID));
            }

            public void AnswerCallRequest(object control, string cID)
            {
                Manager.Send(control, CommandCode.AnswerCall, Json("cId", cID));
            }

            public void SetCallForwardingRequest(object control, bool visible, string number)
            {
                Manager.Send(control, CommandCode.SetCallForwarding, Json("act", visible ? 1 : 0, "tel", number));
            }

            public void GetCallForwardingInfoRequest(object control)
            {
                Manager.Send(control, CommandCode.GetCallForwardingInfo, null);
            }

            public void SetCallTransferRequest(object control, string userId)
            {
                Manager.Send(control, CommandCode.SetHoTransfer, Json(Field.UserID, userId));
            }

            public void GetCallPickupListRequest(object control)
            {
                Manager.Send(control, CommandCode.GetCallPickupList, null);
            }

            public void CallPickupRequest(object control, string receiverId)
            {
                Manager.Send(control, CommandCode.CallPickup, Json("rcvID", receiverId));
            }

            public void CallRndPickupRequest(object control)
            {
                Manager.Send(control, CommandCode.CallRndPickup, null);
            }

            public void SoftPhoneRequest(object control, SoftphoneEventArgs e)
            {
                Manager.Send(control, CommandCode.SoftphoneReq, Json("reqTy", e.RequestType, Field.Message, e.Message));
            }

            public void SetNightDutyRequest(object control, Auth_NightDuty act, string memo)
            {
                Manager.Send(control, CommandCode.SetNightDuty, Json("act", act, "memo", memo));
            }

            public void ConferenceCallRequest(object control, string number, int option)
            {
                Manager.Send(control, CommandCode.ConferenceCallReq, Json("tel", number, "opt", option));
            }

            public void ConferenceCallCancelRequest(object control, string cID)
            {
                Manager.Send(control, CommandCode.ConferenceCallCancel, Json("cId", cID));
            }

            public void ConferenceCallStartRequest(object control, string cID)
            {
                Manager.Send(control, CommandCode.ConferenceCallStart, Json("cId", cID));
            }

            public void SoundBroadcastingRequest(object control, int action, string title, string recvIds, long id)
            {
                Manager.Send(control, CommandCode.SoundBroadcasting, Json("act", action, "title", title, "rcvIDs", recvIds, "id", id));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.Telephone");
                string tel = json == null ? null : JsonUtil.GetStringValue(json["tel"]);
                string callId = json == null ? null : JsonValue.CallID(json);
                bool active = json != null && JsonUtil.GetInt32Value(json["act"]) == 1;
                bool success = e.Header.ResponseSuccess;
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.SetAudit:
                        Manager.Raise(Manager.dp, Manager.Complete(e, new PhoneEventArgs(active, success)));
                        break;
                    case CommandCode.PhoneCall:
                        Manager.Raise(Manager.dq, Manager.Complete(e, new PhoneEventArgs(true, success, tel, callId)));
                        break;
                    case CommandCode.HangUp:
                        Manager.Raise(Manager.dr, Manager.Complete(e, new PhoneEventArgs(false, success, tel, callId)));
                        break;
                    case CommandCode.AnswerCall:
                        Manager.Raise(Manager.ds, Manager.Complete(e, new PhoneEventArgs(true, success, tel, callId)));
                        break;
                    case CommandCode.SetCallForwarding:
                        Manager.Raise(Manager.dt, Manager.Complete(e, new PhoneEventArgs(active, success, tel)));
                        break;
                    case CommandCode.GetCallForwardingInfo:
                        Manager.Raise(Manager.du, Manager.Complete(e, new PhoneEventArgs(active, success, tel)));
                        break;
                    case CommandCode.SetHoTransfer:
                        Manager.Raise(Manager.dv, Manager.Complete(e, new PhoneEventArgs(true, success, tel, callId)));
                        break;
                    case CommandCode.CallPickup:
                        Manager.Raise(Manager.dw, Manager.Complete(e, new PhoneEventArgs(true, success, tel, callId)));
                        break;
                    case CommandCode.CallRndPickup:
                        Manager.Raise(Manager.dx, Manager.Complete(e, new PhoneEventArgs(true, success, tel, callId)));
                        break;
                    case CommandCode.GetCallPickupList:
                        e.Handled = true;
                        Command command = Manager.Request(e);
                        Data.DataTables.PickupTable table = new Data.DataTables.PickupTable();
                        FillTable(this, e, table, "pickups", "pickup");
                        if (table.Rows.Count == 0)
                        {
                            if (Manager.dz != null)
                                Manager.dz(Manager, EventArgs.Empty);
                        }
                        else
                        {
                            Manager.Raise(Manager.dy, new DataTableEventArgs(command == null ? null : command.Owner, GroupType.Common, -1, table));
                        }
                        break;
                    case CommandCode.SetNightDuty:
                        Manager.Raise(Manager.ea, Manager.Complete(e, new NightDutyEventArgs(success, json == null ? Auth_NightDuty.Unknown : (Auth_NightDuty)JsonUtil.GetInt32Value(json["act"]))));
                        break;
                    case CommandCode.SoftphoneReq:
                        SoftphoneEventArgs softphone = new SoftphoneEventArgs(success, json == null ? (short)0 : JsonUtil.GetInt16Value(json["reqTy"]),
                            json == null ? null : JsonUtil.GetStringValue(json[Field.Message]));
                        if (e.IsResponse)
                            Manager.Raise(Manager.eb, Manager.Complete(e, softphone));
                        else
                            Manager.Raise(Manager.ec, softphone);
                        break;
                    case CommandCode.ConferenceCallReq:
                        Conference(Manager.ed, e, callId);
                        break;
                    case CommandCode.ConferenceCallCancel:
                        Conference(Manager.ee, e, callId);
                        break;
                    case CommandCode.ConferenceCallStart:
                        Conference(Manager.ef, e, callId);
                        break;
                    case CommandCode.SoundBroadcasting:
                        // frmSoundBroadcasting reads the Tag as the id of the broadcast started; a stop has none.
                        CommandEventArgs broadcast = Manager.Complete(e, new CommandEventArgs(e.Header));
                        broadcast.Tag = json != null && json["id"] != null ? (object)JsonUtil.GetInt64Value(json["id"]) : null;
                        Manager.Raise(Manager.eg, broadcast);
                        break;
                }
            }

            /// <summary>
            /// frmConfCallConfirm takes only the replies to its own requests: their sender is the
            /// request's owner (the reply's Tag).
            /// </summary>
            private void Conference(EventHandler<ConferenceCallEventArgs> handler, InternalCommandEventArgs e, string callId)
            {
                ConferenceCallEventArgs args = Manager.Complete(e, new ConferenceCallEventArgs(e.Header.ResponseSuccess, callId));
                if (handler != null)
                    handler(e.Tag, args);
            }
        }

        /// <summary>
        /// RSS group: the sites the user reads and the server's notices of them.
        /// </summary>
        private sealed class Rss : Handler
        {
            public Rss(CafeCommand manager)
                : base(manager)
            {
            }

            public void SetMyRSSRequest(object control, RSSSiteInfo[] sites)
            {
                Manager.Send(control, CommandCode.SetMyRSS, new RssSites() { sites = new List<RSSSiteInfo>(sites ?? new RSSSiteInfo[0]) });
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                e.Handled = true;
                RssSites sites = Body<RssSites>(e);
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.NotifyRSSList:
                    case CommandCode.SetMyRSS:
                        if (sites != null && sites.sites != null)
                            Manager.Raise(Manager.RSSSiteListReceived, new RSSSiteListReceiveEventArg(sites.mode, sites.sites.ToArray()));
                        break;
                    case CommandCode.NotifyRssConfig:
                        if (sites != null)
                            Manager.Raise(Manager.RSSModeChanged, new RSSModeChangeEventArg(sites.mode));
                        break;
                }
            }

            private sealed class RssSites
            {
                public RSSMode mode { get; set; }
                public List<RSSSiteInfo> sites { get; set; }
            }
        }

        /// <summary>
        /// ExApi group: the external site accounts of the user.
        /// </summary>
        private sealed class ExApi : Handler
        {
            public ExApi(CafeCommand manager)
                : base(manager)
            {
            }

            public void ExGetApiListRequest(object control)
            {
                Manager.Send(control, CommandCode.ExGetAPIList, null);
            }

            public void ExAccountInsertRequest(object control, int siteCode, int apiCode, string id, string pwd)
            {
                Manager.Send(control, CommandCode.ExAccountInsert, Json("siteCd", siteCode, "apiCd", apiCode, "id", id, Field.Password, pwd));
            }

            public void ExAccountRemoveRequest(object control, int siteCode, string id, string pwd)
            {
                Manager.Send(control, CommandCode.ExAccountRemove, Json("siteCd", siteCode, "id", id, Field.Password, pwd));
            }

            public void ExGetAccountListRequest(object control)
            {
                Manager.Send(control, CommandCode.ExGetAccountList, null);
            }

            public void ExAccountSyncRequest(object control, int siteCode, int apiCode, string id)
            {
                Manager.Send(control, CommandCode.ExAccountSync, Json("siteCd", siteCode, "apiCd", apiCode, "id", id));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                // No event of the messenger reports these replies; the request is closed.
                Manager.Complete(e, new CommandEventArgs(e.Header));
            }
        }

        /// <summary>
        /// ManagementApi and WebDevice groups: requests that other programs pass through the
        /// server (open a chat, write a message, dial) and the e-fax and phone book notices.
        /// </summary>
        private sealed class ManagementApi : Handler
        {
            public ManagementApi(CafeCommand manager)
                : base(manager)
            {
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                e.Handled = true;
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.ApiRequestChat:
                        Manager.Raise(Manager.ApiRequestChat, new ChatRoomInfoEventArgs(e.Header) { RoomInfo = Body<ChatRoomDetailData>(e) });
                        break;
                    case CommandCode.ApiRequestMessage:
                        Manager.Raise(Manager.ApiRequestMessage, new CommandEventArgs(e.Header) { Tag = e.Data });
                        break;
                    case CommandCode.ApiRequestDialing:
                        Manager.Raise(Manager.ApiRequestDialing, new CommandEventArgs(e.Header) { Tag = e.Data });
                        break;
                    case CommandCode.NotifyEFax:
                        Data.EFax.EFaxInfo fax = Body<Data.EFax.EFaxInfo>(e);
                        if (fax != null)
                            Manager.Raise(Manager.NotifyEFax, new NotifyEFaxEventArgs(fax));
                        break;
                    case CommandCode.NotifyForwardingPhoneBook:
                        List<ForwardingPhoneBookInfo> list = Body<List<ForwardingPhoneBookInfo>>(e);
                        if (list != null)
                            Manager.Raise(Manager.NotifyForwardingPhoneBook, new ForwardingPhoneBookEventArgs(list.ToArray()));
                        break;
                }
            }
        }

        /// <summary>
        /// AddOnService group: the user's web bookmarks.
        /// </summary>
        private sealed class AddOnService : Handler
        {
            public AddOnService(CafeCommand manager)
                : base(manager)
            {
            }

            public void GetMyBookMarkList(object control)
            {
                Manager.Send(control, CommandCode.GetMyBookmarkList, null);
            }

            public void SetMyBookMarkInfo(object control, BookMarkActionType actionType, BookMarkType type, string pid, string id, string name, string url, int order)
            {
                Manager.Send(control, CommandCode.SetMyBookmarkInfo, Json("aTY", actionType, "type", type, "pID", pid, "id", id, "name", name, "url", url, "idx", order));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.GetMyBookmarkList:
                        BookMarkListEventArgs list = new BookMarkListEventArgs(e.Header);
                        JsonObjectCollection json = Body(e, "CafeCommand.AddOnService");
                        if (json != null)
                        {
                            ReadBookMarks(json["manager"] as JsonArrayCollection, list.ManagerBookMarkList);
                            ReadBookMarks(json["user"] as JsonArrayCollection, list.UserBookMarkList);
                        }
                        Manager.Raise(Manager.GetMyBookMarkListCompleted, Manager.Complete(e, list));
                        break;
                    case CommandCode.SetMyBookmarkInfo:
                        BookMarkSettingEventArgs setting = new BookMarkSettingEventArgs(e.Header);
                        Command command = Manager.Request(e);
                        JsonObjectCollection sent = e.Header.ResponseSuccess ? Body(e, "CafeCommand.AddOnService") : null;
                        if (sent == null && command != null)
                            sent = JsonUtil.JsonParser(command.Data, "CafeCommand.AddOnService");
                        if (sent != null)
                        {
                            setting.ActionType = (BookMarkActionType)JsonUtil.GetInt32Value(sent["aTY"]);
                            setting.Type = (BookMarkType)JsonUtil.GetInt32Value(sent["type"]);
                            setting.PID = JsonUtil.GetStringValue(sent["pID"]);
                            setting.ID = JsonUtil.GetStringValue(sent["id"]);
                            setting.Name = JsonUtil.GetStringValue(sent["name"]);
                            setting.URL = JsonUtil.GetStringValue(sent["url"]);
                            setting.Index = JsonUtil.GetInt32Value(sent["idx"]);
                        }
                        Manager.Raise(Manager.SetMyBookMarkInfoCompleted, Manager.Complete(e, setting));
                        break;
                }
            }

            /// <summary>
            /// Bookmarks as {"type","id","name","url","idx","list":[...]}; a group holds its
            /// entries in "list".
            /// </summary>
            private static void ReadBookMarks(JsonArrayCollection items, List<BookMarkInfo> list)
            {
                if (items == null)
                    return;
                foreach (JsonObject item in items)
                {
                    JsonObjectCollection json = item as JsonObjectCollection;
                    if (json == null)
                        continue;
                    BookMarkInfo info = new BookMarkInfo((BookMarkType)JsonUtil.GetInt32Value(json["type"]), JsonUtil.GetStringValue(json["id"]),
                        JsonUtil.GetStringValue(json["name"]), JsonUtil.GetStringValue(json["url"]), true, JsonUtil.GetInt32Value(json["idx"]));
                    ReadBookMarks(json["list"] as JsonArrayCollection, info.List);
                    list.Add(info);
                }
            }
        }

        /// <summary>
        /// DorrodorMcid group: who is calling (customer or employee), consultation transfers
        /// and call memos.
        /// </summary>
        private sealed class DorrodorMcid : Handler
        {
            public DorrodorMcid(CafeCommand manager)
                : base(manager)
            {
            }

            public void GetMcidUserInfoRequest(object control, CommandDataType cmdType, string id, string callId)
            {
                Manager.Send(control, CommandCode.GetMcidUserInfo, Json("id", id, "cId", callId));
            }

            public void McidTransferRequest(object control, int type, string tel, string callId, string memo, string id)
            {
                Manager.Send(control, CommandCode.McidConsultTransfer, Json("type", type, "tel", tel, "cId", callId, "memo", memo, "id", id));
            }

            public void McidConsultTransferOkRequest(object control, CommandDataType cmdType, string callId)
            {
                Manager.Send(control, CommandCode.McidConsultTransferOK, Json("cId", callId));
            }

            public void McidConsultTransferCancelRequest(object control, CommandDataType cmdType, string callId)
            {
                Manager.Send(control, CommandCode.McidConsultTransferCancel, Json("cId", callId));
            }

            public void McidInsertMemoRequest(object control, CommandDataType cmdType, string callId, string memo, string receiver)
            {
                Manager.Send(control, CommandCode.McidInsertMemo, Json("cId", callId, "memo", memo, "rcvID", receiver));
            }

            public void InfoChangeRequest(object control, CommandDataType cmdType, string id, string tel)
            {
                Manager.Send(control, CommandCode.InfoChangeRequest, Json("id", id, "tel", tel));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.DorrodorMcid");
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.McidNotify:
                    case CommandCode.GetMcidUserInfo:
                        McidInfo info = new McidInfo();
                        if (json != null)
                        {
                            info.Telephone = JsonUtil.GetStringValue(json["tel"]);
                            info.CallID = JsonValue.CallID(json);
                            info.CallType = (CallType)JsonUtil.GetByteValue(json["callType"]);
                            info.McidType = (McidType)JsonUtil.GetInt32Value(json["mcidType"]);
                            // frmNotifyMcid reads the caller's details for every kind of caller
                            // (its user-add button takes them too) and shows the last calls.
                            info.EmployeeInfo = new McidEmployeeInfo();
                            info.EmployeeInfo.SetData(JsonValue.UserName(json), JsonValue.Position(json), JsonValue.Department(json), JsonValue.UserId(json),
                                JsonValue.Telephone1(json), JsonValue.MobileNo(json), JsonValue.Picture(json));
                            foreach (JsonObject item in json["history"] as JsonArrayCollection ?? new JsonArrayCollection())
                            {
                                JsonObjectCollection call = (JsonObjectCollection)item;
                                McidCallHistoryInfo history = new McidCallHistoryInfo();
                                history.SetData(JsonUtil.GetStringValue(call["name"]), JsonUtil.GetStringValue(call["tel"]), (CallType)JsonUtil.GetByteValue(call["callType"]),
                                    DateTime.ParseExact(JsonUtil.GetStringValue(call["date"]), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                    JsonUtil.GetStringValue(call["duration"]), JsonValue.Memo(call));
                                info.CallHistoryList.Add(history);
                            }
                        }
                        McidEventArgs args = new McidEventArgs(info);
                        if (e.IsResponse)
                            Manager.Raise(Manager.GetMcidUserInfoCompleted, Manager.Complete(e, args));
                        else
                            Manager.Raise(Manager.McidNotify, args);
                        break;
                    case CommandCode.McidConsultTransfer:
                        Manager.Raise(Manager.McidConsultTransferCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.McidConsultTransferOK:
                        Manager.Raise(Manager.McidConsultTransferOkCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.McidConsultTransferCancel:
                        Manager.Raise(Manager.McidConsultTransferCancelCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.McidInsertMemo:
                        Manager.Raise(Manager.McidInsertMemoCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.McidSendMemo:
                        e.Handled = true;
                        if (json != null)
                            Manager.Raise(Manager.McidSendMemoCompleted, new McidMemoEventArgs(JsonValue.CallID(json), JsonValue.Memo(json), JsonUtil.GetStringValue(json["sender"])));
                        break;
                    case CommandCode.InfoChangeRequest:
                        Manager.Raise(Manager.InfoChangeRequestCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                }
            }
        }

        /// <summary>
        /// Remote group: remote control and screen share requests between two users.
        /// </summary>
        private sealed class Remote : Handler
        {
            public Remote(CafeCommand manager)
                : base(manager)
            {
            }

            public void RemoteDesktopRequest(object control, string uId, byte reqTy, string myId, string myNm, string poz, string gNm, string tel)
            {
                Manager.Send(control, CommandCode.RemoteReq, Json(Field.UserID, uId, "reqTy", reqTy, "myID", myId, "myNM", myNm, "poz", poz, "gNM", gNm, "tel", tel));
            }

            /// <summary>
            /// The answer to a request another user made: sent back as the response of that request.
            /// </summary>
            public void RemoteRequestNotifyResponse(object control, int res, string reqId, string myId, string roomNo)
            {
                Manager.Send(control, CommandCode.RemoteReq, Json("res", res, "reqID", reqId, "myID", myId, "roomNo", roomNo), null, CommandType.Response);
            }

            public void RemoteControlFail(object control, string resId, string faileUserId, int resCode)
            {
                Manager.Send(control, CommandCode.RemoteCtrlFail, Json("resID", resId, "failID", faileUserId, "resCode", resCode), null, CommandType.Notify);
            }

            public void ScreenShareReqRequest(object control, string[] uIds, string chatRoomNo, byte reqTy, string roomNo, string roomPwd)
            {
                Manager.Send(control, CommandCode.ScreenShareReq, Json("uIDs", uIds, "chatRoomNo", chatRoomNo, "reqTy", reqTy, "roomNo", roomNo, "roomPwd", roomPwd));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.Remote") ?? new JsonObjectCollection();
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.RemoteReq:
                        if (e.IsResponse)
                        {
                            Manager.Raise(Manager.RemoteRequestCompleted, Manager.Complete(e, new RemoteReqResponseEventArgs(JsonUtil.GetInt32Value(json["res"]),
                                JsonUtil.GetStringValue(json["myID"]), JsonUtil.GetStringValue(json["roomNo"]))));
                        }
                        else
                        {
                            e.Handled = true;
                            Manager.Raise(Manager.RemoteRequestNotified, new RemoteRequestNotifyEventArgs(JsonUtil.GetByteValue(json["reqTy"]),
                                JsonUtil.GetStringValue(json["myID"]), JsonUtil.GetStringValue(json["myNM"]), JsonValue.Position(json),
                                JsonValue.GroupName(json), JsonUtil.GetStringValue(json["tel"])));
                        }
                        break;
                    case CommandCode.RemoteCtrlFail:
                        e.Handled = true;
                        Manager.Raise(Manager.RemoteControlFailed, new RemoteRequestFailEventArgs(JsonUtil.GetInt32Value(json["resCode"]),
                            JsonUtil.GetStringValue(json["resID"]), JsonUtil.GetStringValue(json["failID"])));
                        break;
                    case CommandCode.ScreenShareReq:
                        if (e.IsResponse)
                        {
                            Manager.Complete(e, new CommandEventArgs(e.Header));
                            if (Manager.ScreenShareRequestCompleted != null)
                                Manager.ScreenShareRequestCompleted(Manager, EventArgs.Empty);
                        }
                        else
                        {
                            e.Handled = true;
                            Manager.Raise(Manager.ScreenShareReqNotified, new ScreenShareNotiEventArgs(JsonUtil.GetStringValue(json["chatRoomNo"]),
                                JsonUtil.GetByteValue(json["reqTy"]), JsonUtil.GetStringValue(json["roomNo"]), JsonUtil.GetStringValue(json["roomPwd"])));
                        }
                        break;
                }
            }
        }
    }
}
