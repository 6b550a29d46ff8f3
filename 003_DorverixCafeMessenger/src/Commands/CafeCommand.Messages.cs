using System;
using System.Collections.Generic;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands.Events.Chat;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
    {
        #region Events

        public event EventHandler<DataTableEventArgs> VoiceRecordingListReadCompleted;
        public event EventHandler<VoiceRecordingEventArgs> NotifyVoiceRecording;
        public event EventHandler<VoiceRecordingDeleteEventArgs> DeleteVoiceRecordingCompleted;
        public event EventHandler<DataTableEventArgs> UnifiedHistoryCompleted;
        /// <summary>
        /// PC화면에 통화 목록을 표시하기 위한 이벤트 CallListHistoryRead(), DeleteCallHistory, SetReadMissedCall 명령어 사용 후 발생
        /// </summary>
        public event EventHandler<DataTableEventArgs> UnifiedHistoryAlarmCompleted;
        public event EventHandler<DataTableEventArgs> VideoConferenceCompleted;
        public event EventHandler<DataTableEventArgs> MailListCompleted;
        public event EventHandler<DataTableEventArgs> EFaxListCompleted;
        public event EventHandler<CommandEventArgs> CallMemoModifyCompleted;
        public event EventHandler<DataTableEventArgs> GetSmsReceiverNumHistoryCompleted;

        public event EventHandler<DataTableEventArgs> MeetRoomListReadCompleted;
        public event EventHandler<CommandEventArgs> PasswordCheckCompleted;

        #endregion

        #region 비밀번호 체크
        /// <summary>
        /// 비밀번호 체크
        /// </summary>
        /// <param name="seq">사용자seq</param>
        /// <param name="pwd">비밀번호</param>
        public void PasswordCheck(object control, string seq, string pwd)
        {
            // seq names the user whose password is checked; the outcome is reported through
            // PasswordCheckCompleted.
            _unifiedBox.PasswordCheckRequest(control, seq, pwd);
        }
        #endregion

        #region 메시지

        #region SendMessage
        /// <summary>
        /// 메시지를 다른 사용자에게 발송합니다.
        /// </summary>
        /// <param name="receiverIDs">수신자 ID</param>
        /// <param name="message">쪽지 전문</param>
        /// <param name="msgClass">쪽지 종류</param>
        /// <param name="receipt">읽고확인 기능 사용여부</param>
        /// <param name="fileNames">파일 명</param>
        public void SendMessage(object control, string receiverIDs, long msgId, string message, MessageClass msgClass, bool receipt, string fileNames)
        {
            // This overload sends no refId or msgType, so the handler chooses those values itself.
            _unifiedBox.SendMessageRequest(control, receiverIDs, msgId, message, msgClass, receipt, fileNames);
        }

        /// <summary>
        /// 메시지를 다른 사용자에게 발송합니다.[웹,앱에서는 msgType 넣어서 보내도 됨(센터,그룹,개인,임시그룹)]
        /// </summary>
        /// <param name="receiverIDs">수신자 ID</param>
        /// <param name="message">쪽지 전문</param>
        /// <param name="msgClass">쪽지 종류</param>
        /// <param name="receipt">읽고확인 기능 사용여부</param>
        /// <param name="fileNames">파일 명</param>
        public void SendMessage(object control, string receiverIDs, long refId, long msgId, byte msgType, string message, MessageClass msgClass, bool receipt, string fileNames)
        {
            // refId links this message to an earlier one; the Sync receipt path uses this overload
            // to point at the message that was read.
            _unifiedBox.SendMessageRequest(control, receiverIDs, refId, msgId, msgType, message, msgClass, receipt, fileNames);
        }
        #endregion

        /// <summary>
        /// 쪽지를 확인했음을 발신자에게 알려줍니다.
        /// </summary>
        /// <param name="msgId">읽고 확인한 Msg index</param>
        /// <param name="id">수신자 ID</param>
        public void SendReceiptMessage(object control, long msgId, string id, string name)
        {
            // The read time comes from the local clock at the moment of sending, so it reflects
            // this PC's time zone and clock settings.
            string dateStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The notice text is built on this side from the reader's display name and the
            // formatted time, so the sender sees exactly this wording.
            string receiptSyncMessage = string.Format("{0} 님이 {1}에 쪽지를 확인했습니다.", name, dateStr);
            // The receipt goes out through the general send path as a Sync-class message: the read
            // message's msgId is passed as refId, the new message id is -1, and it carries no
            // receipt request and no files.
            _unifiedBox.SendMessageRequest(control, id, msgId, -1, (byte)MsgTypes.Sync, receiptSyncMessage, MessageClass.Sync, false, string.Empty);
        }

        /// <summary>
        /// 쪽지내용 관련
        /// </summary>
        /// <param name="msgID">msgID</param>
        public void GetDetailMessage(object control, long msgID, bool isFull)
        {
            // Passing a null callback here makes the request rely on the handler's own completion
            // handling instead of a per-call callback.
            _unifiedBox.GetDetailMessageRequest(control, msgID, isFull, null);
        }

        /// <summary>
        /// 쪽지내용 읽기
        /// </summary>
        /// <param name="msgID"></param>
        /// <param name="callback"></param>
        public void GetDetailMessage(object control, long msgID, bool isFull, Action<GetDetailMessageEventArgs> callback)
        {
            _unifiedBox.GetDetailMessageRequest(control, msgID, isFull, callback);
        }

        /// <summary>
        /// 수신한 쪽지를 읽었음을 서버에 설정하는 함수
        /// </summary>
        /// <param name="msgID">읽은 쪽지의 Msg Index</param>
        public void SetReadMesage(object control, long msgID)
        {
            // A null callback is passed, so completion is reported only through whatever the
            // handler does without a callback.
            _unifiedBox.SetReadMesageRequest(control, msgID, null);
        }

        /// <summary>
        /// set read message
        /// </summary>
        /// <param name="msgID"></param>
        /// <param name="callback"></param>
        public void SetReadMesage(object control, long msgID, Action<MessageEventArgs> callback)
        {
            _unifiedBox.SetReadMesageRequest(control, msgID, callback);
        }
        #endregion


        #region 쪽지명 목록
        /// <summary>
        /// 쪽지명 목록
        /// </summary>
        /// <param name="msgCls">기록타입</param>
        /// <param name="msgType">메세지 종류</param>
        /// <param name="sDate">검색 시작 날짜</param>
        /// <param name="eDate">검색 종료 날짜</param>
        /// <param name="readMode">읽기 모드(all = -1, Read = 0, UnRead = 1)</param>
        public void GetMessageList(
                    object control,
                    Action<GetMessageListCompletedEventArgs> callback,
                    MessageClass msgCls,
                    MessageType msgType,
                    ReadMode readMode,
                    DateTime sDate,
                    DateTime eDate,
                    int currentCnt,
                    int reqCnt,
                    int schType,
                    string flt)
        {
            // currentCnt and reqCnt page through the list: currentCnt is how many rows the caller
            // already holds, and reqCnt is how many more to ask for.
            _unifiedBox.GetMessageListRequest(control, callback, msgCls, msgType, readMode, sDate, eDate, currentCnt, reqCnt, schType, flt);
        }
        #endregion


        #region 통화 목록
        /// <summary>
        /// 통화명 목록
        /// </summary>
        /// <param name="sDate">검색 시작 날짜</param>
        /// <param name="eDate">검색 종료 날짜</param>
        /// <param name="readMode">읽기 모드(all = -1, Read = 0, UnRead = 1)</param>
        public void GetCallList(object control, Action<CallListEventArgs> callback, CallType callType, ReadMode readMode, DateTime sDate, DateTime eDate, int curCount, int reqCnt, int schType, string flt)
        {
            // Paging works the same way as for message lists: curCount rows are already loaded and
            // reqCnt more are requested.
            _unifiedBox.GetCallListRequest(control, callback, callType, readMode, sDate, eDate, curCount, reqCnt, schType, flt);
        }

        #endregion

        #region 메시지 삭제

        /// <summary>
        /// 쪽지 삭제
        /// </summary>
        /// <param name="msgType">전체/수신/송신 중 하나</param>
        /// <param name="delType">삭제 방법</param>
        /// <param name="msgIDs">선택 삭제의 경우 삭제할 msg ID들</param>
        public void DeleteMessage(object control, MessageType msgType, DeleteType delType, List<int> msgIDs)
        {
            // With selective deletion, msgIDs holds the ids to remove; other delete types take
            // their scope from msgType alone.
            _unifiedBox.DeleteMessageRequest(control, msgType, delType, msgIDs);
        }

        public void DeleteMessage(object control, Action<MessageDeleteEventArgs> callback, MessageClass msgClass, MessageType msgType, DeleteType delType, DateTime _sDate, DateTime _eDate, string msgIDs)
        {
            // Here the ids come as one string and the date range bounds the deletion, so it can
            // remove by period as well as by selection.
            _unifiedBox.DeleteMessageRequest(control, callback, msgClass, msgType, delType, _sDate, _eDate, msgIDs);
        }

        public void GetSMSList(object control, Action<SMSListEventArgs> callback, DateTime sDate, DateTime eDate, int currentCnt, int reqCnt, int searchType, string filter)
        {
            _unifiedBox.GetSMSListRequest(control, callback, sDate, eDate, currentCnt, reqCnt, searchType, filter);
        }
        /// <summary>
        /// 쪽지 삭제
        /// </summary>
        /// <param name="msgType">전체/수신/송신 중 하나</param>
        /// <param name="delType">삭제 방법</param>
        /// <param name="msgIDs">선택 삭제의 경우 삭제할 msg ID들</param>
        /// <param name="msgCls">기록의 종류,0일경우 전체, 1일경우 Msg, 2일경우 SMS</param>
        public void DeleteMessage(object control, MessageType msgType, DeleteType delType, string msgIDs, int msgCls)
        {
            // msgCls picks the kind of record: 0 means all, 1 means messages, 2 means SMS.
            _unifiedBox.DeleteMessageRequest(control, msgType, delType, msgIDs, msgCls);
        }

        /// <summary>
        /// 보낸 쪽지 회수
        /// </summary>
        /// <param name="msgID">회수할 쪽지의 Msg Index</param>
        public void RecallSendMessage(object control, int msgID)
        {
            // msgID is an int here, while the send and read calls take long ids.
            _unifiedBox.RecallSendMesageRequest(control, msgID);
        }
        #endregion

        #region 통화 삭제
        /// <summary>
        /// 통화목록 삭제
        /// </summary>
        /// <param name="callType">전체/수신/송신 중 하나</param>
        /// <param name="delType">삭제 방법</param>
        /// <param name="callIDs">선택 삭제의 경우 삭제할 통화 ID들</param>
        public void DeleteCall(object control, CallType callType, DeleteType delType, List<int> callIDs)
        {
            _unifiedBox.DeleteCallRequest(control, callType, delType, callIDs);
        }

        public void DeleteCall(object control, Action<CallDeleteEventArgs> callback, CallType callType, DeleteType delType, DateTime _sDate, DateTime _eDate, string callSeq)
        {
            // callSeq is passed as a single string, unlike the List<int> overload above.
            _unifiedBox.DeleteCallRequest(control, callback, callType, delType, _sDate, _eDate, callSeq);
        }
        #endregion

        #region 부재중 전화 상태 변경
        /// <summary>
        /// 부재중 전화 읽음 처리
        /// </summary>
        /// <param name="mode">
        /// mode = 1 [지정된 seq 통화목록 읽음]
        /// mode = 2 [부재중 전화 모두 읽음]
        /// </param>
        /// <param name="callId">통화목록 Id</param>
        public void SetReadMissedCall(object control, Action<CallEventArgs> callback, int mode, long callId)
        {
            // mode 1 marks only the call identified by callId as read; mode 2 marks every missed
            // call as read.
            _unifiedBox.SetReadMissedCallRequest(control, callback, mode, callId);
        }
        #endregion

        /// <summary>
        /// 명함 보내기
        /// </summary>
        /// <param name="data"></param>
        [Obsolete("일반 메세지 전송과 통합사용")]
        public void SendNameCard(object control ,string data)
        {
            // Kept for existing callers; name cards are now sent through the regular message send.
            _unifiedBox.SendNameCardRequest(control, data);
        }

        /// <summary>
        /// 새 응용프로그램/모듈/확장 개체 핸들러 서비스 전송 형식으로 메시지 전송
        /// </summary>
        /// <param name="data"></param>
        public void SendMessageService(object control, ShortMessageData data)
        {
            // The whole ShortMessageData object is handed to the handler as it is, with no changes
            // made here.
            _unifiedBox.SendMessageServiceRequest(control, data);
        }

        /// <summary>
        /// 음성메일 목록 요청 
        /// </summary>
        /// <param name="recType"></param>
        /// <param name="readMode"></param>
        public void GetVoiceMailList(object control, VoiceMailType recType, Data.DataTables.VoiceMailConfirmMode readMode)
        {
            // readMode filters the voicemails by whether they have been confirmed.
            _unifiedBox.GetVoiceMailListRequest(control, recType, readMode);
        }

        public void DeleteVoiceMail(object control, Data.VoiceMailType msgType, Data.DeleteType delType, string msgIDs)
        {
            _unifiedBox.DeleteVoiceMailRequest(control, msgType, delType, msgIDs);
        }

        /// <summary>
        /// 음성메일 확인
        /// </summary>
        /// <param name="msgID"></param>
        public void VoiceMailConfirm(object control, string msgID)
        {
            // The voicemail id is a string here, while message ids elsewhere are numeric.
            _unifiedBox.SetConfirmVoiceMailRequest(control, msgID);
        }

        public void PersonalUsefulSentence(object control, List<Data.Info.UsefulSentenceInfo> infos)
        {
            _unifiedBox.PersonalUsefulSentenceRequest(control, infos);        
        }

        public void VoiceRecordingAction(object control, int callId, VoiceRecordingAction type)
        {
            // type chooses which recording action to apply to the call identified by callId.
            _unifiedBox.VoiceRecordingActionRequest(control, callId, type);
        }

        public void GetVoiceRecordingList(object control)
        {
            _unifiedBox.GetVoiceRecordingListRequest(control);
        }

        public void DeleteVoiceRecording(object control, DeleteType delType, string fileName)
        {
            _unifiedBox.DeleteVoiceRecordingRequest(control, delType, fileName);
        }

        /// <summary>
        /// This overload sends no date range, so the handler applies its own default period.
        /// </summary>
        public void GetUnifiedHistory(object control)
        {
            _unifiedBox.GetUnifiedHistoryRequest(control);
        }

        public void GetUnifiedHistory(object control, DateTime sDate, DateTime eDate)
        {
            _unifiedBox.GetUnifiedHistoryRequest(control,sDate,eDate);
        }

        /// <summary>
        /// Results arrive through UnifiedHistoryAlarmCompleted, the same event that fires after
        /// call list reads, call deletions and SetReadMissedCall.
        /// </summary>
        public void GetUnifiedHistoryAlarm(object control)
        {
            _unifiedBox.GetUnifiedHistoryAlarmRequest(control);
        }

        public void GetUnifiedHistoryAlarm(object control, DateTime sDate, DateTime eDate)
        {
            _unifiedBox.GetUnifiedHistoryAlarmRequest(control,sDate,eDate);
        }

        public void GetVideoConferenceList(object control)
        {
            _unifiedBox.GetVideoConferenceListRequest(control);
        }

        public void GetMailList(object control,int msgType, int count)
        {
            // count caps how many mail entries are requested.
            _unifiedBox.GetMailListRequest(control, msgType, count);
        }

        public void GetEfaxList(object control, int msgType, DateTime date)
        {
            // date sets the point from which fax entries are requested.
            _unifiedBox.GetEfaxListRequest(control, msgType, date);
        }

        public void SetCallMemo(object control, string callId, string memo)
        {
            _unifiedBox.SetCallMemoRequest(control, callId, memo);
        }

        public void GetSmsReceiverHistory(object control, int cnt)
        {
            _unifiedBox.GetSmsReceiverNumHistoryRequest(control, cnt);
        }

        /// <summary>
        /// The body is empty: calling this sends nothing and raises no completion event, and the
        /// numbers passed in tels are ignored.
        /// </summary>
        public void DeleteSmsReceiverNum(object control, string[] tels)
        {
        }

        public void DeleteSMS(object control, Action<SMSDeleteEventArgs> callback, DeleteType delType, DateTime sDate, DateTime eDate, string msgIDs)
        {
            _unifiedBox.DeleteSMSRequest(control, callback, delType, sDate, eDate, msgIDs);
        }

        public void DeleteUnifiedHistoryAlarm(object control, DeleteType delTy, string[] ids)
        {
            // Unlike its neighbours, this calls a handler method whose name has no Request suffix.
            _unifiedBox.DeleteUnifiedHistoryAlarm(control, delTy, ids);
        }

        public void GetMeetRoomList(object control)
        {
            _unifiedBox.GetMeetRoomListRequest(control);
        }

        public event EventHandler<DataTableEventArgs> UserListRecevied;
    }

}
