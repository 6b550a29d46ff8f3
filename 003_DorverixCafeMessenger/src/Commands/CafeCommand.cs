using System;
using System.Windows.Forms;

using Newtonsoft.Json;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Common;

using Cafe.Lib.Logger;


namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
    {
        /// <summary>
        /// 회선 전화번호부 추가 events
        /// </summary>
        public event EventHandler<ForwardingPhoneBookEventArgs> NotifyForwardingPhoneBook = null;

        #region #.ExApi
        /// <summary>
        /// 사이트 API리스트를 가져오는 함수
        /// </summary>
        /// <param name="control">호출하는 control</param>
        public void ExGetApiList(object control)
        {
            // The control is passed through unchanged so the response can be routed back to the
            // caller that issued it; this method does no work of its own and returns before any
            // reply arrives.
            this._exApi.ExGetApiListRequest(control);
        }

        /// <summary>
        /// ExAccountInsert호출하여 사용자 계정등록
        /// </summary>
        /// <param name="control"></param>
        /// <param name="siteCode"></param>
        /// <param name="apiCode"></param>
        /// <param name="id"></param>
        /// <param name="pwd"></param>
        public void ExAccountInsert(object control, int siteCode, int apiCode, string id, string pwd)
        {
            // Only forwards the request; no check is made here on siteCode, apiCode, id or pwd, so
            // empty or null values reach the request as given and any rejection comes from the
            // request side.
            this._exApi.ExAccountInsertRequest(control, siteCode, apiCode, id, pwd);
        }

        /// <summary>
        /// ExAccountRemove : 사용자 계정 삭제
        /// </summary>
        /// <param name="control"></param>
        /// <param name="siteCode"></param>
        /// <param name="id"></param>
        /// <param name="pwd"></param>
        public void ExAccountRemove(object control, int siteCode, string id, string pwd)
        {
            // Unlike insert, removal takes no apiCode, so an account is identified here by
            // siteCode, id and pwd alone.
            this._exApi.ExAccountRemoveRequest(control, siteCode, id, pwd);
        }

        /// <summary>
        /// ExGetAccountList : 사용자 계정리스트 조회
        /// </summary>
        /// <param name="control"></param>
        public void ExGetAccountList(object control)
        {
            // The list is not returned from this call; callers must wait for the response tied to
            // the same control.
            this._exApi.ExGetAccountListRequest(control);
        }

        /// <summary>
        /// ExAccountSync : 사용자의 계정 등록
        /// </summary>
        /// <param name="control"></param>
        /// <param name="siteCode"></param>
        /// <param name="apiCode"></param>
        /// <param name="id"></param>
        public void ExAccountSync(object control, int siteCode, int apiCode, string id)
        {
            // Sync takes no password, unlike insert and remove, so it relies on an account already
            // registered for this siteCode and id.
            this._exApi.ExAccountSyncRequest(control, siteCode, apiCode, id);
        }
        #endregion

        #region #.Status
        /// <summary>
        /// 전화기 상태가 변경되었을 경우 발생하는 이벤트
        /// </summary>
        public event EventHandler<PhoneStatusEventArgs> PhoneStatusChanged = null;

        /// <summary>
        /// 상태 정보 전화부 목록에 등록된 상태가 변경되었을 경우 발생하는 이벤트
        /// </summary>
        public event EventHandler<StatusEventArgs> StatusChanged = null;
        #endregion

        #region #.Call
        /// <summary>
        /// 전화 수신시 상대의 정보를 표시하는 이벤트
        /// </summary>
        public event EventHandler<CallerIdEventArgs> NotifyCallerId = null;

        /// <summary>
        /// 부재중 전화가 있을 때 발생하는 이벤트
        /// </summary>
        public event EventHandler<MissedCallEventArgs> NotifyMissedCall = null;
        #endregion

        #region #.Organization
        /// <summary>
        /// 조직도 알림 이벤트
        /// </summary>
        public event EventHandler<UserSortEventArgs> NotifyOrganizationSorted = null;
        #endregion

        #region #.Login

        /// <summary>
        /// 다른 PC에서 로그인 할 경우에 발생하는 이벤트
        /// </summary>
        public event EventHandler<NotifyLoginEventArgs> NotifyLogin = null;
        #endregion

        #region #.Attachment

        /// <summary>
        /// Attachment 수신시 발생하는 이벤트
        /// </summary>
        public event EventHandler<AttachmentEventArgs> NotifyAttachment = null;
        #endregion

        #region #.Useful Sentence

        /// <summary>
        /// Useful Sentence 수신시 발생하는 이벤트
        /// </summary>
        public event EventHandler<UsefulSentenceEventArgs> NotifyUsefulSentence = null;
        #endregion

        #region # Attachment & Useful Sentence & SMS

        /// <summary>
        /// 건수가 변경되었을 때 발생하는 이벤트
        /// </summary>
        public event EventHandler<CountEventArgs> NotifyCountChanged = null;

        #endregion

        /// <summary>
        /// 통합알림센터 조회에 대한 응답
        /// </summary>
        public event EventHandler<UnifiedAlarmEventArgs> NotifyUnifiedAlarm = null;

        #region #.Cafe Manager

        /// <summary>
        /// 캐페매니저에 연결이 되어있는지 체크 요청
        /// </summary>
        /// <param name="control"></param>
        public void ConnectionCheck(object control)
        {
            // Only sends the check; the connection state is reported later through the response
            // for this control, not by a return value, so a false result cannot be read from this
            // call.
            this._management.ConnectionCheck(control);
        }

        #endregion
        
        #region #.Chat
        /// <summary>
        /// Chat 요청에 대한 응답
        /// </summary>
        public event EventHandler<ChatRoomInfoEventArgs> ApiRequestChat = null;

        #endregion

        #region #.EFax

        /// <summary>
        /// EFax 이벤트
        /// </summary>
        public event EventHandler<NotifyEFaxEventArgs> NotifyEFax = null;
        #endregion

        #region #.Command

        /// <summary>
        /// Command 요청에 대한 응답
        /// </summary>
        public event EventHandler<CommandEventArgs> ApiRequestMessage = null;

        /// <summary>
        /// Dialing 요청에 대한 응답
        /// </summary>
        public event EventHandler<CommandEventArgs> ApiRequestDialing = null;
        #endregion

        #region # 공통목록 다이얼
        /// <summary>
        /// 통화이력 창에서 통화원하는전화버튼 이벤트 
        /// </summary>
        public event EventHandler<McidEventArgs> McidNotify = null;

        /// <summary>
        /// 상담전환 요청에 대한 응답
        /// </summary>
        public event EventHandler<CommandEventArgs> McidConsultTransferCompleted = null;

        /// <summary>
        /// McidUserInfo 요청에 대한 응답
        /// </summary>
        public event EventHandler<McidEventArgs> GetMcidUserInfoCompleted = null;

        #endregion
    }
}
