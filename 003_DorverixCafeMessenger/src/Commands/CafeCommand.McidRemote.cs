using Cafe.Lib.Logger;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core.Commands;
using System;
using System.Web;

namespace Dorverix.CafeMessenger.Commands {
    /// <summary>
    /// CafeMessenger 내부 명령 처리 객체
    /// </summary>
    public partial class CafeCommand : CafeCommandBase
    {
        /// <summary>
        /// 상담 전환 수락 요청 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<CommandEventArgs> McidConsultTransferOkCompleted;

        /// <summary>
        /// 상담 전환 거절 요청 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<CommandEventArgs> McidConsultTransferCancelCompleted;

        /// <summary>
        /// 메모 추가 요청 완료 되었을때 발생 하는 이벤트(본인 메모)
        /// </summary>
        public event EventHandler<CommandEventArgs> McidInsertMemoCompleted;

        /// <summary>
        /// 메모 전송 요청 완료 되었을때 발생 하는 이벤트(본인 메모)
        /// </summary>
        public event EventHandler<McidMemoEventArgs> McidSendMemoCompleted;

        /// <summary>
        /// 정보변경 요청 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<CommandEventArgs> InfoChangeRequestCompleted;

        /// <summary>
        /// (외부정보) 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cmdType"></param>
        /// <param name="id"></param>
        /// <param name="callId"></param>
        public void GetMcidUserInfo(object control, CommandDataType cmdType, string id, string callId)
        {
            // All arguments go to _dorrodorMcid unchanged, with no null check here. The method
            // returns nothing, so the caller cannot get the user info from its return value.
            _dorrodorMcid.GetMcidUserInfoRequest(control, cmdType, id, callId);
        }

        /// <summary>
        /// 메모 전환 요청 (일반 및 상담)
        /// </summary>
        /// <param name="control"></param>
        /// <param name="type"></param>
        /// <param name="tel"></param>
        /// <param name="callId"></param>
        /// <param name="memo"></param>
        /// <param name="id"></param>
        public void McidTransfer(object control, int type, string tel, string callId, string memo, string id)
        {
            // Unlike the other Mcid requests, this one takes an int type instead of a
            // CommandDataType, and the order is tel, callId, memo, id. Swapping two string
            // arguments still compiles, so callers must keep this order.
            _dorrodorMcid.McidTransferRequest(control, type, tel, callId, memo, id);
        }

        /// <summary>
        /// 상담 전환 수락 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cmdType"></param>
        /// <param name="callId"></param>
        public void McidConsultTransferOk(object control, CommandDataType cmdType, string callId)
        {
            // callId is forwarded unchecked and this method returns nothing, so a caller that
            // needs to know the outcome cannot get it from this call.
            _dorrodorMcid.McidConsultTransferOkRequest(control, cmdType, callId);
        }

        /// <summary>
        /// 상담 전환 취소 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cmdType"></param>
        /// <param name="callId"></param>
        public void McidConsultTransferCancel(object control, CommandDataType cmdType, string callId)
        {
            // This mirrors McidConsultTransferOk with the same arguments, so accept and cancel
            // differ only in which _dorrodorMcid method they reach.
            _dorrodorMcid.McidConsultTransferCancelRequest(control, cmdType, callId);
        }

        /// <summary>
        /// 메모 추가 요청 (발신자 본인 메모)
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cmdType"></param>
        /// <param name="callId"></param>
        /// <param name="memo"></param>
        /// <param name="receiver"></param>
        public void McidInsertMemo(object control, CommandDataType cmdType, string callId, string memo, string receiver)
        {
            // memo and receiver are passed through without trimming or checking for empty, so an
            // empty memo is sent as it is.
            _dorrodorMcid.McidInsertMemoRequest(control, cmdType, callId, memo, receiver);
        }

        /// <summary>
        /// 정보변경 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cmdType"></param>
        /// <param name="id"></param>
        /// <param name="tel"></param>
        public void InfoChangeRequest(object control, CommandDataType cmdType, string id, string tel)
        {
            // The public name matches the _dorrodorMcid method, and id and tel are forwarded in
            // that order with no validation.
            _dorrodorMcid.InfoChangeRequest(control, cmdType, id, tel);
        }


        /// <summary>
        /// 원격제어 요청 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<RemoteReqResponseEventArgs> RemoteRequestCompleted;

        /// <summary>
        /// 원격제어 요청 알림 발송 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<RemoteRequestNotifyEventArgs> RemoteRequestNotified;

        /// <summary>
        /// 원격제어 접속 실패 시 발생 하는 이벤트
        /// </summary>
        public event EventHandler<RemoteRequestFailEventArgs> RemoteControlFailed;

        /// <summary>
        /// 화면공유 요청 완료 되었을때 발생 하는 이벤트
        /// </summary>
        public event EventHandler ScreenShareRequestCompleted;

        /// <summary>
        /// 화면공유 요청 알림 이벤트
        /// </summary>
        public event EventHandler<ScreenShareNotiEventArgs> ScreenShareReqNotified;

        /// <summary>
        /// 원격제어 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="uId"></param>
        /// <param name="reqTy"></param>
        /// <param name="myId"></param>
        /// <param name="myNm"></param>
        /// <param name="poz"></param>
        /// <param name="gNm"></param>
        /// <param name="tel"></param>
        public void RemoteDesktopRequest(object control, string uId, byte reqTy, string myId, string myNm, string poz, string gNm, string tel)
        {
            // Arguments go to _remote unchanged and in the same order, with no null or range check
            // here, so reqTy and the identity fields must already be valid when the caller passes
            // them.
            _remote.RemoteDesktopRequest(control, uId, reqTy, myId, myNm, poz, gNm, tel);
        }

        /// <summary>
        /// 원격제어 요청 응답
        /// </summary>
        /// <param name="control"></param>
        /// <param name="res"></param>
        /// <param name="reqId"></param>
        /// <param name="myId"></param>
        /// <param name="roomNo"></param>
        public void SendRemoteRequestNotifyResponse(object control, int res, string reqId, string myId, string roomNo)
        {
            // The public name differs from the _remote method it calls, so search for
            // RemoteRequestNotifyResponse when tracing this path; res is forwarded as a plain int
            // without any check.
            _remote.RemoteRequestNotifyResponse(control, res, reqId, myId, roomNo);
        }

        /// <summary>
        /// 원격제어 접속 실패
        /// </summary>
        /// <param name="control"></param>
        /// <param name="resId"></param>
        /// <param name="faileUserId"></param>
        /// <param name="resCode"></param>
        public void RemoteControlFail(object control, string resId, string faileUserId, int resCode)
        {
            // resCode is forwarded unchanged and faileUserId keeps its spelling, so callers that
            // match on the parameter name must use that exact name.
            _remote.RemoteControlFail(control, resId, faileUserId, resCode);
        }

        /// <summary>
        /// 화면공유 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="uIds"></param>
        /// <param name="chatRoomNo"></param>
        /// <param name="reqTy"></param>
        /// <param name="roomNo"></param>
        /// <param name="roomPwd"></param>
        public void ScreenShareRequest(object control, string[] uIds, string chatRoomNo, byte reqTy, string roomNo, string roomPwd)
        {
            // The uIds array is handed on as the same reference, so the caller should not change
            // it until the request has been sent; an empty or null array is not rejected here.
            _remote.ScreenShareReqRequest(control, uIds, chatRoomNo, reqTy, roomNo, roomPwd);
        }

        /// <summary>
        /// 채팅방 리스트 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChatRoomListEventArgs> ChatRoomListCompleted;

        /// <summary>
        /// 채팅 리스트 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChatListEventArgs> ChatListCompleted;

        /// <summary>
        /// 채팅 개인 채팅방 생성 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChatRoomInfoEventArgs> CreateChatRoomCompleted;

        /// <summary>
        /// 채팅방 요약정보 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChatRoomInfoEventArgs> ChatRoomInfoCompleted;

        /// <summary>
        /// 채팅방 이름 변경 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChangeRoomNameEventArgs> ChangeRoomNameCompleted;

        /// <summary>
        /// 채팅방 메시지 전송 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<CommandEventArgs> SendChatCompleted;

        /// <summary>
        /// 채팅방 읽음 처리 요청 완료 되었을 때 발생 하는 이벤트
        /// </summary>
        public event EventHandler<ChatReadEventArgs> ChatReadComplete;

        public void Test()
        {
            
        }
    }
}
