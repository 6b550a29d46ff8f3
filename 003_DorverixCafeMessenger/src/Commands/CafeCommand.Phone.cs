using System;
using System.Web;
using System.IO.Compression;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Management;
using Cafe.Lib.Logger;
using Dorverix.Net.Json;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands.Events;


namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// CH 단위 명령
    /// </summary>
    public partial class CafeCommand : CafeCommandBase
    {        
        #region Events

        /// <summary>
        /// 감사 설정 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> SetAuditCompleted
        {
            // Each accessor forwards to its own delegate field. Subscribing the same handler twice
            // makes it run twice, and removing a handler that was never added leaves the list
            // unchanged.
            add { dp += value; }
            remove { dp -= value; }
        }

        /// <summary>
        /// 발신 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> PhoneCallCompleted
        {
            add { dq += value; }
            remove { dq -= value; }
        }

        /// <summary>
        /// 끊기 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> HangUpCompleted
        {
            add { dr += value; }
            remove { dr -= value; }
        }

        /// <summary>
        /// 수신 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> AnswerCallCompleted
        {
            add { ds += value; }
            remove { ds -= value; }
        }

        /// <summary>
        /// 착신 전환 설정 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> SetCallForwardingCompleted
        {
            add { dt += value; }
            remove { dt -= value; }
        }

        /// <summary>
        /// 착신 전화 정보 받기 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> GetCallForwardingInfoCompleted
        {
            add { du += value; }
            remove { du -= value; }
        }

        /// <summary>
        /// 상담원 간 전환 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> SetCallTransferCompleted
        {
            add { dv += value; }
            remove { dv -= value; }
        }

        /// <summary>
        /// 당겨 받기 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> CallPickupCompleted
        {
            add { dw += value; }
            remove { dw -= value; }
        }

        /// <summary>
        /// 무작위 당겨 받기 명령 완료 시 발생
        /// </summary>
        public event EventHandler<PhoneEventArgs> CallRndPickupCompleted
        {
            add { dx += value; }
            remove { dx -= value; }
        }

        /// <summary>
        /// 전화 당겨 받기 대상 상담원 목록 수신 완료시 발생
        /// </summary>
        public event EventHandler<DataTableEventArgs> PickupListRecevied
        {
            add { dy += value; }
            remove { dy -= value; }
        }

        /// <summary>
        /// 전화 당겨 받기 대상 상담원이 없는 경우(서버응답)        
        /// </summary>
        public event EventHandler PickupListEmptyReceived
        {
            add { dz += value; }
            remove { dz -= value; }
        }

        /// <summary>
        /// 당직 설정 명령 완료 시 발생
        /// </summary>
        public event EventHandler<NightDutyEventArgs> NightDutySetCompleted
        {
            add { ea += value; }
            remove { ea -= value; }
        }

        #region * Softphone Events
        /// <summary>
        /// Softphone 서버 응답 이벤트
        /// </summary>
        public event EventHandler<SoftphoneEventArgs> SoftphoneResponse
        {
            add { eb += value; }
            remove { eb -= value; }
        }
        /// <summary>
        /// This event has a separate handler list from SoftphoneResponse. Subscribing to one does
        /// not deliver the other's notifications.
        /// </summary>
        public event EventHandler<SoftphoneEventArgs> NotifySoftphone
        {
            add { ec += value; }
            remove { ec -= value; }
        }
        #endregion * Softphone Events

        /// <summary>
        /// 전문가상담 전화 연결 명령 응답 (서버 응답)
        /// </summary>
        public event EventHandler<ConferenceCallEventArgs> ConferenceCallRequestCompleted
        {
            add { ed += value; }
            remove { ed -= value; }
        }
              
        /// <summary>
        /// 전문가 상담 취소
        /// </summary>
        public event EventHandler<ConferenceCallEventArgs> ConferenceCallCancelCompleted
        {
            add { ee += value; }
            remove { ee -= value; }
        }

        /// <summary>
        /// 전문가상담 시작
        /// </summary>
        public event EventHandler<ConferenceCallEventArgs> ConferenceCallStartCompleted
        {
            add { ef += value; }
            remove { ef -= value; }
        }

        /// <summary>
        /// 청취 보기 명령 응답
        /// </summary>
        public event EventHandler<CommandEventArgs> SoundBroadcastingCompleted
        {
            add { eg += value; }
            remove { eg -= value; }
        }

        #endregion Events
       
        #region Functions

        /// <summary>
        /// 감사 설정 명령
        /// </summary>
        /// <param name="control">Control 객체</param>
        /// <param name="visible">감사 표시 여부</param>
        public void SetAudit(object control, bool visible)
        {
            // None of these command methods return a result; each only hands the request to
            // _telephone. The outcome is raised later through the matching *Completed event, here
            // SetAuditCompleted. Callers must subscribe before sending.
            _telephone.SetAuditRequest(control, visible);
        }

        /// <summary>
        /// 발신 명령
        /// </summary>
        /// <param name="control">Control 객체</param>
        /// <param name="number">전화번호</param>
        public void PhoneCall(object control, string number)
        {
            // The number is passed as given, with no formatting or empty check at this level. A
            // null or empty number reaches _telephone unchanged.
            _telephone.PhoneCallRequest(control, number);
        }

        /// <summary>
        /// 상담원 간 연결 종료
        /// </summary>
        /// <param name="control">
        /// Control 객체
        /// </param>
        /// <param name="cID">
        /// 상담사 CH ID
        /// </param>
        public void HangUp(object control, string cID)
        {
            // The cID here identifies the agent channel to release, not a phone number.
            _telephone.HangUpRequest(control, cID);
        }

        /// <summary>
        /// 응답 명령(외부/상담원간)
        /// </summary>
        /// <param name="control">
        /// Control 객체(winform 또는 webform)
        /// </param>
        /// <param name="cID">
        /// 당겨 받기 대상 상담원 ID
        /// </param>
        public void AnswerCall(object control, string cID)
        {
            // The cID here is the agent ID being answered. The same method serves both external
            // calls and agent-to-agent calls.
            _telephone.AnswerCallRequest(control, cID);
        }
        
        /// <summary>
        /// 착신 전환 설정 명령
        /// </summary>
        /// <param name="control">Control 객체</param>
        /// <param name="visible">착신 표시 여부</param>
        /// <param name="number">착신 번호</param>
        public void SetCallForwarding(object control, bool visible, string number)
        {
            // The visible flag and the number are sent together. Turning forwarding off still
            // forwards whatever number is supplied.
            _telephone.SetCallForwardingRequest(control, visible, number);
        }

        /// <summary>
        /// 착신 전환 정보 받기 명령
        /// </summary>
        /// <param name="control">Control 객체</param>
        public void GetCallForwardingInfo(object control)
        {
            _telephone.GetCallForwardingInfoRequest(control);
        }

        /// <summary>
        /// 상담원 간 전환 명령
        /// </summary>
        /// <param name="control">Control 객체</param>
        /// <param name="userId">다른 사용자 ID</param>
        public void SetCallTransfer(object control, string userId)
        {
            _telephone.SetCallTransferRequest(control, userId);
        }

        /// <summary>
        /// 당겨 받기 대상 상담원 목록 조회
        /// </summary>
        /// <param name="control">
        /// Control 객체(winform 또는 webform)
        /// </param>
        public void GetCallPickupList(object control)
        {
            // The reply arrives either as PickupListRecevied with a table, or as
            // PickupListEmptyReceived when the server reports no candidates. Handle both so the UI
            // does not wait on an empty list.
            _telephone.GetCallPickupListRequest(control);
        }

        /// <summary>
        /// 당겨 받기 명령 응답
        /// </summary>
        /// <param name="control">
        /// Control 객체(winform 또는 webform)
        /// </param>
        /// <param name="receiverId"> 
        /// 당겨 받기 대상 상담원 ID
        /// </param>
        public void CallPickup(object control, string receiverId)
        {
            // The receiverId should come from the list delivered by PickupListRecevied.
            _telephone.CallPickupRequest(control, receiverId);
        }

        /// <summary>
        /// 무작위 당겨 받기
        /// </summary>
        /// <param name="control">
        /// Control 객체(winform 또는 webform)
        /// </param>
        public void CallRndPickup(object control)
        {
            // No target is given; the choice of agent is left to the other side. The result is
            // reported through CallRndPickupCompleted, not CallPickupCompleted.
            _telephone.CallRndPickupRequest(control);
        }

        /// <summary>
        /// Softphone Login
        /// </summary>
        /// <param name="control">Control Object(WinForm or WebForm)</param>
        public void SoftPhoneLoginCompleted(object control)
        {            
            SoftphoneEventArgs e = new SoftphoneEventArgs();
            // Login and logout build the same empty SoftphoneEventArgs and differ only in this
            // RequestType value. Changing it changes which softphone request reaches the server,
            // so keep it distinct from the value used in SoftPhoneLogoutCompleted.
            e.RequestType = 257;

            _telephone.SoftPhoneRequest(control, e);
        }

        /// <summary>
        /// Softphone Logout
        /// </summary>
        /// <param name="control">Control Object(WindForm or WebForm)</param>
        public void SoftPhoneLogoutCompleted(object control)
        {
            SoftphoneEventArgs e = new SoftphoneEventArgs();
            // This must stay different from the value set in SoftPhoneLoginCompleted. Otherwise
            // sign-out would be sent as the same request as sign-in.
            e.RequestType = 258;

            _telephone.SoftPhoneRequest(control, e);
        }

        /// <summary>
        /// This is the general form of the two softphone methods above. The caller supplies the
        /// request type and message, and neither is checked here, so any short value is passed
        /// through as it is.
        /// </summary>
        public void SoftPhoneRequest(object control, short requestType, string message)
        {
            // Both values go into the event-args object that travels with the request. That is the
            // same shape the login and logout methods build, so server replies can be told apart
            // by RequestType.
            SoftphoneEventArgs e = new SoftphoneEventArgs(requestType, message);            
            _telephone.SoftPhoneRequest(control, e);
        }
        /// <summary>
        /// 당직 설정 명령
        /// </summary>
        /// <param name="control">
        /// Control 객체(WinForm 또는 WebForm)
        /// </param>
        /// <param name="act">
        /// 설정 값
        /// </param>
        /// <param name="memo">
        /// 당직 입력시 입력한 메모
        /// </param>
        public void SetNightDuty(object control, Auth_NightDuty act, string memo)
        {
            // The memo is sent together with the duty setting; an empty memo is not rejected here.
            _telephone.SetNightDutyRequest(control, act, memo);
        }

        /// <summary>
        /// 전문가상담 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="number"></param>
        public void ConferenceCallRequest(object control, string number)
        {
            // The third argument is always 2 here. Callers of ConferenceCallRequest cannot choose
            // it, so other values need a separate entry point rather than a change to this method.
            _telephone.ConferenceCallRequest(control, number, 2);
        }
        /// <summary>
        /// 전문가 상담 취소
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cID"></param>       
        public void ConferenceCallCancelRequest(object control, string cID)
        {
            // The cID used to cancel or start an expert call should match the one from the
            // conference-call request reply.
            _telephone.ConferenceCallCancelRequest(control, cID);
        }

        /// <summary>
        /// 전문가 상담 시작 요청
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cID"></param>
        public void ConferenceCallStartRequest(object control, string cID)
        {
            _telephone.ConferenceCallStartRequest(control, cID);
        }

        /// <summary>
        /// 청취 보기 명령 요청
        /// </summary>
        /// <param name="control">
        /// winform 또는 webform
        /// </param>
        /// <param name="action">
        /// 청취 보기(시작/종료)
        /// </param>
        /// <param name="title">
        /// 보기 명칭
        /// </param>
        /// <param name="recvIds">
        /// 보기 대상 상담원 ID 목록. 자신을 포함하며 ,로 구분
        /// </param>
        /// <param name="id">
        /// 보기 ID
        /// </param>
        public void SoundBroadcasting(object control, int action, string title, string recvIds, long id)
        {
            // The receiver list is passed through unchanged, with no splitting or trimming. It has
            // to already be comma-separated and include the sender's own ID, as the parameter
            // notes state. Action, title and id are likewise forwarded without validation.
            _telephone.SoundBroadcastingRequest(control, action, title, recvIds, id);
        }

        #endregion Functions
    }
}
