using System;
using System.Collections.Generic;
using System.Data;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Net.Json;

using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand
    {
        /// <summary>
        /// The requests of the unified box (messages, calls, voice mail, recordings, histories)
        /// and the replies its dispatcher in CafeCommand.UnifiedBox.Replies.cs hands on.
        /// </summary>
        private sealed partial class UnifiedBox
        {
            private CafeCommand Manager { get { return (CafeCommand)base.Manager; } }

            public UnifiedBox(CafeCommand manager)
                : base(manager)
            {
            }

            #region Requests

            public void PasswordCheckRequest(object control, string seq, string pwd)
            {
                Manager.Send(control, CommandCode.ConfirmMtRoom, Json("seq", seq, Field.Password, pwd));
            }

            public void SendMessageRequest(object control, string receiverIDs, long msgId, string message, MessageClass msgClass, bool receipt, string fileNames)
            {
                SendMessageRequest(control, receiverIDs, 0, msgId, 0, message, msgClass, receipt, fileNames);
            }

            public void SendMessageRequest(object control, string receiverIDs, long refId, long msgId, byte msgType, string message, MessageClass msgClass, bool receipt, string fileNames)
            {
                Manager.Send(control, CommandCode.SendMessage, Json("rcvIDs", receiverIDs, "refID", refId, Field.MessageId, msgId, Field.MessageType, msgType,
                    Field.Message, message, Field.MessageClass, msgClass, "receipt", receipt, "files", fileNames));
            }

            public void GetDetailMessageRequest(object control, long msgID, bool isFull, Action<GetDetailMessageEventArgs> callback)
            {
                Manager.Send(control, CommandCode.GetDetailMessage, Json(Field.MessageId, msgID, "isFull", isFull), callback);
            }

            public void SetReadMesageRequest(object control, long msgID, Action<MessageEventArgs> callback)
            {
                Manager.Send(control, CommandCode.SetReadMessage, Json(Field.MessageId, msgID), callback);
            }

            public void GetMessageListRequest(object control, Action<GetMessageListCompletedEventArgs> callback, MessageClass msgCls, MessageType msgType, ReadMode readMode,
                DateTime sDate, DateTime eDate, int currentCnt, int reqCnt, int schType, string flt)
            {
                Manager.Send(control, CommandCode.GetMessageList, Json(Field.MessageClass, msgCls, Field.MessageType, msgType, Field.ReadMode, readMode,
                    "sDate", sDate, "eDate", eDate, "curCnt", currentCnt, "reqCnt", reqCnt, "schType", schType, "flt", flt), callback);
            }

            public void GetCallListRequest(object control, Action<CallListEventArgs> callback, CallType callType, ReadMode readMode, DateTime sDate, DateTime eDate,
                int curCount, int reqCnt, int schType, string flt)
            {
                Manager.Send(control, CommandCode.GetCallList, Json(Field.CallType, callType, Field.ReadMode, readMode, "sDate", sDate, "eDate", eDate,
                    "curCnt", curCount, "reqCnt", reqCnt, "schType", schType, "flt", flt), callback);
            }

            public void DeleteMessageRequest(object control, MessageType msgType, DeleteType delType, List<int> msgIDs)
            {
                Manager.Send(control, CommandCode.MessageDelete, Json(Field.MessageType, msgType, Field.DeleteType, delType, Field.MessageId, msgIDs ?? new List<int>()));
            }

            public void DeleteMessageRequest(object control, Action<MessageDeleteEventArgs> callback, MessageClass msgClass, MessageType msgType, DeleteType delType,
                DateTime sDate, DateTime eDate, string msgIDs)
            {
                Manager.Send(control, CommandCode.MessageDelete, Json(Field.MessageClass, msgClass, Field.MessageType, msgType, Field.DeleteType, delType,
                    "sDate", sDate, "eDate", eDate, Field.MessageId, msgIDs), callback);
            }

            public void DeleteMessageRequest(object control, MessageType msgType, DeleteType delType, string msgIDs, int msgCls)
            {
                Manager.Send(control, CommandCode.MessageDelete, Json(Field.MessageType, msgType, Field.DeleteType, delType, Field.MessageId, msgIDs, Field.MessageClass, msgCls));
            }

            public void GetSMSListRequest(object control, Action<SMSListEventArgs> callback, DateTime sDate, DateTime eDate, int currentCnt, int reqCnt, int searchType, string filter)
            {
                Manager.Send(control, CommandCode.GetSmsHistory, Json("sDate", sDate, "eDate", eDate, "curCnt", currentCnt, "reqCnt", reqCnt, "schType", searchType, "flt", filter), callback);
            }

            public void RecallSendMesageRequest(object control, int msgID)
            {
                Manager.Send(control, CommandCode.RecallSendMessage, Json(Field.MessageId, msgID));
            }

            public void DeleteCallRequest(object control, CallType callType, DeleteType delType, List<int> callIDs)
            {
                Manager.Send(control, CommandCode.CallDelete, Json(Field.CallType, callType, Field.DeleteType, delType, "callSeq", callIDs ?? new List<int>()));
            }

            public void DeleteCallRequest(object control, Action<CallDeleteEventArgs> callback, CallType callType, DeleteType delType, DateTime sDate, DateTime eDate, string callSeq)
            {
                Manager.Send(control, CommandCode.CallDelete, Json(Field.CallType, callType, Field.DeleteType, delType, "sDate", sDate, "eDate", eDate, "callSeq", callSeq), callback);
            }

            public void SetReadMissedCallRequest(object control, Action<CallEventArgs> callback, int mode, long callId)
            {
                Manager.Send(control, CommandCode.SetReadMissedCall, Json("mode", mode, "cId", callId), callback);
            }

            public void SendNameCardRequest(object control, string data)
            {
                Manager.Send(control, CommandCode.SendMessageService, Json("data", data));
            }

            public void SendMessageServiceRequest(object control, ShortMessageData data)
            {
                Manager.Send(control, CommandCode.SendMessageService, data);
            }

            public void GetVoiceMailListRequest(object control, VoiceMailType recType, VoiceMailConfirmMode readMode)
            {
                Manager.Send(control, CommandCode.GetVoiceMailList, Json("recType", recType, Field.ReadMode, readMode));
            }

            public void DeleteVoiceMailRequest(object control, VoiceMailType msgType, DeleteType delType, string msgIDs)
            {
                Manager.Send(control, CommandCode.VoiceMailDelete, Json(Field.MessageType, msgType, Field.DeleteType, delType, Field.MessageId, msgIDs));
            }

            public void SetConfirmVoiceMailRequest(object control, string msgID)
            {
                Manager.Send(control, CommandCode.SetReadVoiceMail, Json(Field.MessageId, msgID));
            }

            public void PersonalUsefulSentenceRequest(object control, List<UsefulSentenceInfo> infos)
            {
                Manager.Send(control, CommandCode.PersonalUsefulSentences, new Dictionary<string, object>() { { "sentences", infos } });
            }

            public void VoiceRecordingActionRequest(object control, int callId, VoiceRecordingAction type)
            {
                Manager.Send(control, CommandCode.VoiceRecordingAction, Json("cId", callId, "act", type));
            }

            public void GetVoiceRecordingListRequest(object control)
            {
                Manager.Send(control, CommandCode.GetVoiceRecordingList, null);
            }

            public void DeleteVoiceRecordingRequest(object control, DeleteType delType, string fileName)
            {
                Manager.Send(control, CommandCode.DeleteVoiceRecording, Json(Field.DeleteType, delType, "fNM", fileName));
            }

            public void GetUnifiedHistoryRequest(object control)
            {
                Manager.Send(control, CommandCode.UnifiedHistory, null);
            }

            public void GetUnifiedHistoryRequest(object control, DateTime sDate, DateTime eDate)
            {
                Manager.Send(control, CommandCode.UnifiedHistory, Json("sDate", sDate, "eDate", eDate));
            }

            public void GetUnifiedHistoryAlarmRequest(object control)
            {
                Manager.Send(control, CommandCode.UnifiedHistoryAlarmSearch, null);
            }

            public void GetUnifiedHistoryAlarmRequest(object control, DateTime sDate, DateTime eDate)
            {
                Manager.Send(control, CommandCode.UnifiedHistoryAlarmSearch, Json("sDate", sDate, "eDate", eDate));
            }

            public void DeleteUnifiedHistoryAlarm(object control, DeleteType delTy, string[] ids)
            {
                Manager.Send(control, CommandCode.UnifiedHistoryAlarmDelete, Json(Field.DeleteType, delTy, "id", ids ?? new string[0]));
            }

            public void GetVideoConferenceListRequest(object control)
            {
                Manager.Send(control, CommandCode.GetConferenceList, null);
            }

            public void GetMailListRequest(object control, int msgType, int count)
            {
                Manager.Send(control, CommandCode.GetMailList, Json(Field.MessageType, msgType, "cnt", count));
            }

            public void GetEfaxListRequest(object control, int msgType, DateTime date)
            {
                Manager.Send(control, CommandCode.GetFaxList, Json(Field.MessageType, msgType, "date", date));
            }

            public void SetCallMemoRequest(object control, string callId, string memo)
            {
                Manager.Send(control, CommandCode.ModifyCallMemo, Json("cId", callId, "memo", memo));
            }

            public void GetSmsReceiverNumHistoryRequest(object control, int cnt)
            {
                Manager.Send(control, CommandCode.GetSmsRecvNumHistory, Json("cnt", cnt));
            }

            public void GetMeetRoomListRequest(object control)
            {
                Manager.Send(control, CommandCode.GetMtRoomList, null);
            }
            #endregion

            #region Replies

            /// <summary>
            /// The body of the request a reply answers.
            /// </summary>
            private JsonObjectCollection Sent(InternalCommandEventArgs e)
            {
                Command command = Manager.Request(e);
                return (command == null ? null : JsonUtil.JsonParser(command.Data, "CafeCommand.UnifiedBox")) ?? new JsonObjectCollection();
            }

            private object Owner(InternalCommandEventArgs e)
            {
                Command command = Manager.Request(e);
                return command == null ? null : command.Owner;
            }

            private void SendMessageResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.SendMessageResponse");
                MessageEventArgs args = new MessageEventArgs(Owner(e), e.Header);
                args.MessageID = json == null ? JsonUtil.GetInt64Value(Sent(e)[Field.MessageId]) : JsonUtil.GetInt64Value(json[Field.MessageId]);
                Manager.Raise(Manager.SendMessageCompleted, Manager.Complete(e, args));
            }

            private void NotifyMesageResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                MessageListData message = Body<MessageListData>(e);
                if (message != null)
                    Manager.Raise(Manager.NotifyMessage, new NotifyMesageEventArgs(message));
            }

            private void GetDetailMessageResponse(InternalCommandEventArgs e)
            {
                GetDetailMessageEventArgs args = new GetDetailMessageEventArgs(e.Header);
                MessageListData message = Body<MessageListData>(e);
                if (message != null)
                {
                    if (message.messageType == MessageType.Send)
                        args.SetMessageDetailInfo(new SendMessageInfo(message));
                    else
                        args.SetMessageDetailInfo(new ReceiveMessageInfo(message));
                }
                Command command = Manager.Request(e);
                Manager.Complete(e, args);
                if (command == null || command.CallbackHandler == null)
                    Manager.Raise(Manager.GetDetailMessageCompleted, args);
            }

            private void SetReadMessageResponse(InternalCommandEventArgs e)
            {
                // The event counts the unread notes down, so it is raised beside the unified box's callback.
                MessageEventArgs args = new MessageEventArgs(Owner(e), JsonUtil.GetInt64Value(Sent(e)[Field.MessageId]), e.Header.ResponseSuccess);
                Manager.Raise(Manager.SetReadMessageCompleted, Manager.Complete(e, args));
            }

            private void GetMessageListResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                GetMessageListCompletedEventArgs args = new GetMessageListCompletedEventArgs(e.Header.ResponseSuccess);
                args.MessageClass = (MessageClass)JsonUtil.GetInt32Value(sent[Field.MessageClass]);
                args.MessageType = (MessageType)JsonUtil.GetInt32Value(sent[Field.MessageType]);
                MessagesListRapper list = Body<MessagesListRapper>(e);
                if (list != null && list.messages != null)
                    args.MessageDataList.AddRange(list.messages);
                Command command = Manager.Request(e);
                Manager.Complete(e, args);
                if (command == null || command.CallbackHandler == null)
                    Manager.Raise(Manager.GetMessageListCompleted, args);
            }

            private void RecallMessageResponse(InternalCommandEventArgs e)
            {
                MessageEventArgs args = new MessageEventArgs(Owner(e), JsonUtil.GetInt64Value(Sent(e)[Field.MessageId]), e.Header.ResponseSuccess);
                Manager.Raise(Manager.RecallSendMessageCompleted, Manager.Complete(e, args));
            }

            private void GetCallListResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                CallListEventArgs args = new CallListEventArgs(e.Header.ResponseSuccess);
                args.CallType = (CallType)JsonUtil.GetInt32Value(sent[Field.CallType]);
                args.ReadMode = (ReadMode)JsonUtil.GetInt32Value(sent[Field.ReadMode]);
                CallDataListRapper calls = Body<CallDataListRapper>(e);
                if (calls != null && calls.calls != null)
                    args.CallList.AddRange(calls.calls);
                Command command = Manager.Request(e);
                Manager.Complete(e, args);
                if (command == null || command.CallbackHandler == null)
                    Manager.Raise(Manager.GetCallListCompleted, args);
            }

            private void DeleteMessageResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                MessageDeleteEventArgs args = new MessageDeleteEventArgs((MessageType)JsonUtil.GetInt32Value(sent[Field.MessageType]), (DeleteType)JsonUtil.GetInt32Value(sent[Field.DeleteType]));
                args.MessageClass = JsonUtil.GetStringValue(sent[Field.MessageClass]);
                foreach (string id in JsonUtil.GetStringValue(sent[Field.MessageId]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    args.Items.Add(Convert.ToInt64(id));
                Command command = Manager.Request(e);
                e.Handled = true;
                if (!e.Header.ResponseSuccess)
                    return;
                if (command != null && command.CallbackHandler != null)
                    command.CallbackHandler.DynamicInvoke(new object[] { args });
                else
                    Manager.Raise(Manager.DeleteMessageCompleted, args);
            }

            private void DeleteCallReseponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                CallDeleteEventArgs args = new CallDeleteEventArgs((CallType)JsonUtil.GetInt32Value(sent[Field.CallType]), (DeleteType)JsonUtil.GetInt32Value(sent[Field.DeleteType]));
                args.Success = e.Header.ResponseSuccess;
                args.Items.AddRange(JsonUtil.GetStringValue(sent["callSeq"]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                Command command = Manager.Request(e);
                Manager.Complete(e, args);
                if (command == null || command.CallbackHandler == null)
                    Manager.Raise(Manager.DeleteCallCompleted, args);
            }

            private void SetReadMissedCallResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                // Mode 1 marks all missed calls read. The event counts the missed calls down, so it is
                // raised beside the unified box's callback.
                CallEventArgs args = new CallEventArgs(Owner(e), JsonUtil.GetInt32Value(sent["mode"]) == 1, JsonUtil.GetStringValue(sent["cId"]), e.Header.ResponseSuccess);
                Manager.Complete(e, args);
                Manager.Raise(Manager.SetReadMissedCallCompleted, args);
            }

            private void SendMessageServiceResponse(InternalCommandEventArgs e)
            {
                Command command = Manager.Request(e);
                ShortMessageData data = null;
                if (command != null && !string.IsNullOrEmpty(command.Data) && command.Data.TrimStart().StartsWith("{"))
                    data = Newtonsoft.Json.JsonConvert.DeserializeObject<ShortMessageData>(command.Data);
                MessageServiceEventArgs args = new MessageServiceEventArgs(command == null ? null : command.Owner, data) { Success = e.Header.ResponseSuccess };
                Manager.Raise(Manager.SendMessageServiceCompleted, Manager.Complete(e, args));
            }

            private void AlertVoiceMailResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                JsonObjectCollection json = Body(e, "CafeCommand.AlertVoiceMailResponse");
                if (json != null)
                {
                    Manager.Raise(Manager.AlertVoiceMail, new VoiceMailEventArgs(JsonUtil.GetStringValue(json["id"]), JsonUtil.GetStringValue(json["tel"]),
                        JsonUtil.GetStringValue(json["time"]), (VoiceMailType)JsonUtil.GetInt32Value(json["msgTY"]), JsonUtil.GetStringValue(json["url"]),
                        JsonUtil.GetStringValue(json["contentTel"]), (VoiceMailConfirmMode)JsonUtil.GetInt32Value(json["confirm"])));
                }
            }

            private void SetConfirmVoiceMailResponse(InternalCommandEventArgs e)
            {
                VoiceMailResponseEventArgs args = new VoiceMailResponseEventArgs(Owner(e), JsonUtil.GetStringValue(Sent(e)[Field.MessageId]), e.Header.ResponseSuccess);
                Manager.Raise(Manager.SetConfirmVoiceMailCompleted, Manager.Complete(e, args));
            }

            private void GetVoiceMailListResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                VoiceMailTable table = new VoiceMailTable();
                FillTable(this, e, table, "voiceMails", "voiceMail");
                VoiceMailListEventArgs args = new VoiceMailListEventArgs((VoiceMailType)JsonUtil.GetInt32Value(sent["recType"]),
                    (VoiceMailConfirmMode)JsonUtil.GetInt32Value(sent[Field.ReadMode]), table) { Success = e.Header.ResponseSuccess };
                Manager.Raise(Manager.GetVoiceMailListCompleted, Manager.Complete(e, args));
            }

            private void DeleteVoiceMailResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                VoiceMailDeleteEventArgs args = new VoiceMailDeleteEventArgs((VoiceMailType)JsonUtil.GetInt32Value(sent[Field.MessageType]), (DeleteType)JsonUtil.GetInt32Value(sent[Field.DeleteType]));
                args.Success = e.Header.ResponseSuccess;
                args.Items.AddRange(JsonUtil.GetStringValue(sent[Field.MessageId]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                Manager.Raise(Manager.DeleteVoiceMailCompleted, Manager.Complete(e, args));
            }

            private void PersonalUsefulSentenceResponse(InternalCommandEventArgs e)
            {
                UsefulSentenceEventArgs args = new UsefulSentenceEventArgs() { Success = e.Header.ResponseSuccess };
                Sentences sentences = Body<Sentences>(e);
                if (sentences != null && sentences.sentences != null)
                    args.Infos.AddRange(sentences.sentences);
                Manager.Raise(Manager.PersonalUsefulSentenceCompleted, Manager.Complete(e, args));
            }

            private void VoiceRecordingActionResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.VoiceRecordingActionCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
            }

            private void GetVoiceRecordingListResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.VoiceRecordingListReadCompleted, Manager.Complete(e, TableArgs(e, new VoiceRecordingTable(), "recordings", "recording")));
            }

            private void NotifyVoiceRecordingResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                JsonObjectCollection json = Body(e, "CafeCommand.NotifyVoiceRecordingResponse");
                if (json != null)
                    Manager.Raise(Manager.NotifyVoiceRecording, new VoiceRecordingEventArgs(JsonUtil.GetStringValue(json["tel"]), JsonUtil.GetBooleanValue(json["result"]), JsonUtil.GetStringValue(json[Field.Message])));
            }

            private void DeleteVoiceRecordingResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection sent = Sent(e);
                VoiceRecordingDeleteEventArgs args = new VoiceRecordingDeleteEventArgs((DeleteType)JsonUtil.GetInt32Value(sent[Field.DeleteType]));
                args.FileName = JsonUtil.GetStringValue(sent["fNM"]);
                args.Success = e.Header.ResponseSuccess;
                Manager.Raise(Manager.DeleteVoiceRecordingCompleted, Manager.Complete(e, args));
            }

            private void GetUnifiedHistoryResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.UnifiedHistoryCompleted, Manager.Complete(e, TableArgs(e, new UnifiedHistoryTable(), "histories", "history")));
            }

            private void GetUnifiedHistoryAlarmResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.UnifiedHistoryAlarmCompleted, Manager.Complete(e, TableArgs(e, new UnifiedHistoryAlarmTable(), "alarms", "alarm")));
            }

            private void GetVideoConferenceListResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.VideoConferenceCompleted, Manager.Complete(e, TableArgs(e, new VideoConferenceTable(), "conferences", "conference")));
            }

            private void GetMailListResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.MailListCompleted, Manager.Complete(e, TableArgs(e, new DataTable("Mail"), "mails", "mail")));
            }

            private void GetEfaxListResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.EFaxListCompleted, Manager.Complete(e, TableArgs(e, new DataTable("EFax"), "faxes", "fax")));
            }

            /// <summary>
            /// The unified box puts the new memo into the row of the call's seq.
            /// </summary>
            private void SetCallMemoResponse(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.SetCallMemoResponse");
                CallMemoModifyEventArgs args = new CallMemoModifyEventArgs(e.Header.ResponseSuccess);
                if (json != null)
                {
                    args.CallType = (CallType)JsonUtil.GetInt32Value(json[Field.CallType]);
                    args.CallSeq = JsonUtil.GetInt64Value(json["callSeq"]);
                    args.Memo = JsonValue.Memo(json);
                }
                Manager.Raise<CommandEventArgs>(Manager.CallMemoModifyCompleted, Manager.Complete(e, args));
            }

            private void GetSmsReceiverNumHistoryResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.GetSmsReceiverNumHistoryCompleted, Manager.Complete(e, TableArgs(e, new SmsReceiverNumTable(), "numbers", "number")));
            }

            private void GetSMSListResponse(InternalCommandEventArgs e)
            {
                SMSListEventArgs args = new SMSListEventArgs(e.Header.ResponseSuccess);
                List<SMSListData> list = Body<List<SMSListData>>(e);
                if (list != null)
                    args.SMSList.AddRange(list);
                Manager.Complete(e, args);
            }

            private void GetMeetRoomListResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.MeetRoomListReadCompleted, Manager.Complete(e, TableArgs(e, new MeetRoomTable(), "rooms", "room")));
            }

            private void PasswordCheckResponse(InternalCommandEventArgs e)
            {
                Manager.Raise(Manager.PasswordCheckCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
            }

            /// <summary>
            /// A list reply in XML: rows (thisNode) under parentNode, handed on in a table.
            /// </summary>
            private DataTableEventArgs TableArgs(InternalCommandEventArgs e, DataTable table, string parentNode, string thisNode)
            {
                FillTable(this, e, table, parentNode, thisNode);
                return new DataTableEventArgs(Owner(e), GroupType.Common, -1, table) { Success = e.Header.ResponseSuccess };
            }

            private sealed class Sentences
            {
                public List<UsefulSentenceInfo> sentences { get; set; }
            }
            #endregion
        }
    }
}
