/*
 * Builds 32-bit command codes by OR-ing a group value, which fills the top byte, with a per-group
 * command number in the low bits, so the group of any code can be read back with code &
 * 0xFF000000. CommandGroupCode supplies the group bytes and is referenced through the gc alias.
 * CommandCode holds the commands, and AgentCommandCode is a separate small numbering for requests
 * to the agent app. Literals written with a leading zero, such as 010u, are decimal in C#, not
 * octal, which matters when comparing them with the hex entries in the same group.
 */
using System;

namespace Dorverix.CafeMessenger.Commands
{
    using gc = CommandGroupCode;
	#region CommandCode
    /// <summary>
    /// Define first byte(GroupCode) Command Code.
    /// </summary>
    internal enum CommandGroupCode : UInt32
    {
        /// <summary>
        /// Groups 0x01 to 0x0D are consecutive, and the later groups start at 0x20, so top bytes
        /// 0x0E to 0x1F belong to no group.
        /// </summary>
        Common          = 0x01000000,
        Organization    = 0x02000000,
        Contacts        = 0x03000000,
        Telephone       = 0x04000000,
        UnifiedBox      = 0x05000000,
        Schedule        = 0x06000000,
        RSS             = 0x07000000,
        Management      = 0x08000000,
        Chatting        = 0x09000000,
        File            = 0x0A000000,
        ExApi           = 0x0B000000,
        ManagementApi   = 0x0C000000,
        AddOnService    = 0x0D000000,
        DorrodorMcid         = 0x20000000,
        WebDevice 		= 0x21000000,
		Remote 			= 0x22000000,

		/// <summary>
		/// Etc has top byte 0x7F, the highest group value in this enum.
		/// </summary>
		Etc				= 0x7F000000
    };

    /// <summary>
    /// Command Code
    /// </summary>
    public enum CommandCode : UInt32
    {
        //common
        Login                   = (uint)gc.Common       | 001u,
        /// <summary>
        /// Login above is 0x01000001 and Logout is 0x01000002, and numbering continues by one up to
        /// SetUserPCInfo = 0x01000008.
        /// </summary>
        Logout                  = (uint)gc.Common       | 002u,
        SetMyStatus             = (uint)gc.Common       | 003u,
        SetMyInfo               = (uint)gc.Common       | 004u,
        SetPassword             = (uint)gc.Common       | 005u,
        SelectAdditionalPosition= (uint)gc.Common       | 006u,
        SetPersonalNoti         = (uint)gc.Common       | 007u,
        SetUserPCInfo           = (uint)gc.Common       | 008u,

        /// <summary>
        /// Organization entries 001u to 014u are decimal 1 to 14, so SetFloating is 0x0200000A and
        /// UploadMyChatData is 0x0200000E.
        /// </summary>
        GetUserList             = (uint)gc.Organization | 001u,
        ClosedGroup             = (uint)gc.Organization | 002u,
        AlertVisible            = (uint)gc.Organization | 003u,
        AlertInvisible          = (uint)gc.Organization | 004u,
        ExpandSearch            = (uint)gc.Organization | 005u,
        FocusedGroup            = (uint)gc.Organization | 006u,
        GetTinyUserList         = (uint)gc.Organization | 007u,
        GetUserDetailInfo       = (uint)gc.Organization | 008u,
        SetUserMemo             = (uint)gc.Organization | 009u,
        SetFloating             = (uint)gc.Organization | 010u,
        NotifyBossList          = (uint)gc.Organization | 011u,
        GetOrgSeatMap           = (uint)gc.Organization | 012u,
        GetMyChatExportData     = (uint)gc.Organization | 013u,
        UploadMyChatData        = (uint)gc.Organization | 014u,
        /// <summary>
        /// The hex run begins at 0x10, right after 014u (0x0E), leaving 0x0F unassigned; a new
        /// decimal entry of 16 or more would collide with these values.
        /// </summary>
        GetSearchGroupList      = (uint)gc.Organization | 0x10u,
        GetSearchOptionList     = (uint)gc.Organization | 0x11u,
        GetAdvancedSearchList   = (uint)gc.Organization | 0x12u,
        GetPresence             = (uint)gc.Organization | 0x13u,
        GetAllowChatUserList    = (uint)gc.Organization | 0x14u,
        SetAllowChatUserList    = (uint)gc.Organization | 0x15u,
        DeleteUser              = (uint)gc.Organization | 0x16u,

        /// <summary>
        /// Contacts runs from 1 to 7 for group and alias commands, then from 0x11 to 0x18 for user
        /// commands.
        /// </summary>
        GetGroupList            = (uint)gc.Contacts     | 001u,
        GroupAdd                = (uint)gc.Contacts     | 002u,
        GroupMidfy              = (uint)gc.Contacts     | 003u,
        GroupDelete             = (uint)gc.Contacts     | 004u,
        GroupMove               = (uint)gc.Contacts     | 005u,
        NotifyAlias             = (uint)gc.Contacts     | 006u,
        ManageAlias             = (uint)gc.Contacts     | 007u,
        UserJoin                = (uint)gc.Contacts     | 0x11u,
        UserAdd                 = (uint)gc.Contacts     | 0x12u,
        UserModify              = (uint)gc.Contacts     | 0x13u,
        UserDelete              = (uint)gc.Contacts     | 0x14u,
        UserMove                = (uint)gc.Contacts     | 0x15u,
        UserAddRange            = (uint)gc.Contacts     | 0x16u,
        GroupJoin               = (uint)gc.Contacts     | 0x17u,
        UserSeqChange           = (uint)gc.Contacts     | 0x18u,

        /// <summary>
        /// Telephone numbers mix decimal and hex: 1 to 9, then 0x10, 0x11 and 0x13, then decimal
        /// 10, 11, 13 and 14.
        /// </summary>
        SetAudit                = (uint)gc.Telephone    | 001u,
        PhoneCall               = (uint)gc.Telephone    | 002u,
        HangUp                  = (uint)gc.Telephone    | 003u,
        SetCallForwarding       = (uint)gc.Telephone    | 004u,
        GetCallForwardingInfo   = (uint)gc.Telephone    | 005u,
        SetHoTransfer           = (uint)gc.Telephone    | 006u,
        GetCallPickupList       = (uint)gc.Telephone    | 007u,
        CallPickup              = (uint)gc.Telephone    | 008u,
        SetNightDuty            = (uint)gc.Telephone    | 009u,
        SoftphoneReq            = (uint)gc.Telephone    | 0x10u,
        AnswerCall              = (uint)gc.Telephone    | 0x11u,
        CallRndPickup			= (uint)gc.Telephone    | 0x13u,
		/// <summary>
		/// 010u is decimal 10, so ConferenceCallReq is 0x0400000A, not 0x04000008 or 0x04000010;
		/// likewise SoundBroadcasting (014u) is 0x0400000E.
		/// </summary>
		ConferenceCallReq		= (uint)gc.Telephone	| 010u,
        ConferenceCallCancel	= (uint)gc.Telephone    | 011u,
        ConferenceCallStart		= (uint)gc.Telephone    | 013u,
        SoundBroadcasting		= (uint)gc.Telephone	| 014u,

        /// <summary>
        /// UnifiedBox decimal entries 001u to 023u cover 1 to 23 (0x01 to 0x17), and the hex
        /// entries start at 0x30.
        /// </summary>
        SendMessage             = (uint)gc.UnifiedBox   | 001u,
        NotifyMessage           = (uint)gc.UnifiedBox   | 002u,
        GetDetailMessage        = (uint)gc.UnifiedBox   | 003u,
        SetReadMessage          = (uint)gc.UnifiedBox   | 004u,
        GetMessageList          = (uint)gc.UnifiedBox   | 005u,
        GetCallList             = (uint)gc.UnifiedBox   | 006u,
        MessageDelete           = (uint)gc.UnifiedBox   | 007u,
        CallDelete              = (uint)gc.UnifiedBox   | 008u,
        SetReadMissedCall       = (uint)gc.UnifiedBox   | 009u,
        SendMessageService      = (uint)gc.UnifiedBox   | 010u,
        AlertVoiceMail          = (uint)gc.UnifiedBox   | 011u,
        SetReadVoiceMail        = (uint)gc.UnifiedBox   | 012u,
        VoiceMailDelete         = (uint)gc.UnifiedBox   | 013u,
        GetVoiceMailList        = (uint)gc.UnifiedBox   | 014u,
        PersonalUsefulSentences = (uint)gc.UnifiedBox   | 015u,
        /// <summary>
        /// 016u is 16, which equals 0x10, so decimal and hex numbers in one group must be checked
        /// against each other.
        /// </summary>
        VoiceRecordingAction    = (uint)gc.UnifiedBox   | 016u,
        GetVoiceRecordingList   = (uint)gc.UnifiedBox   | 017u,
        NotifyVoiceRecording    = (uint)gc.UnifiedBox   | 018u,
        DeleteVoiceRecording    = (uint)gc.UnifiedBox   | 019u,
        ModifyCallMemo          = (uint)gc.UnifiedBox   | 020u,
        RecallSendMessage       = (uint)gc.UnifiedBox   | 021u,
        ConfirmMtRoom           = (uint)gc.UnifiedBox   | 022u,
        GetMtRoomList           = (uint)gc.UnifiedBox   | 023u,
		/// <summary>
		/// Each family here starts on a multiple of 0x10, from 0x30 to 0x80, and related entries
		/// take the next values, e.g. 0x70 and 0x71.
		/// </summary>
		UnifiedHistory			= (uint)gc.UnifiedBox   | 0x30u,
        GetConferenceList		= (uint)gc.UnifiedBox   | 0x40u,
        GetMailList             = (uint)gc.UnifiedBox   | 0x50u,
        GetFaxList              = (uint)gc.UnifiedBox   | 0x60u,
		UnifiedHistoryAlarmSearch = (uint)gc.UnifiedBox | 0x70u,
		UnifiedHistoryAlarmDelete = (uint)gc.UnifiedBox | 0x71u,
		GetSmsRecvNumHistory	= (uint)gc.UnifiedBox	| 0x80u,
		GetSmsRecvNumDel		= (uint)gc.UnifiedBox	| 0x81u,
        GetSmsHistory           = (uint)gc.UnifiedBox   | 0x82u,

        // Schedule(None)

        NotifyRSSList           = (uint)gc.RSS          | 001u,
        /// <summary>
        /// RSS commands are 0x07000001 to 0x07000003.
        /// </summary>
        SetMyRSS                = (uint)gc.RSS          | 002u,
        NotifyRssConfig         = (uint)gc.RSS          | 003u,

        /// <summary>
        /// Management numbering skips 4: NotifyLogin is 3 and NotifyUserNoti is 5, then numbering
        /// continues to 12 and jumps to 0x10.
        /// </summary>
        IsConnected             = (uint)gc.Management   | 001u,
        NotifyPhoneStatus       = (uint)gc.Management   | 002u,
        NotifyLogin             = (uint)gc.Management   | 003u,
        NotifyUserNoti          = (uint)gc.Management   | 005u,
        NotifyStatusChanged     = (uint)gc.Management   | 006u,
        NotifyCallerID          = (uint)gc.Management   | 007u,
        NotifyMissedCall        = (uint)gc.Management   | 008u,
        NotifyOrganizationSort	= (uint)gc.Management   | 009u,
        NotifyAttachment		= (uint)gc.Management   | 010u,
        NotifyUsefulSentences	= (uint)gc.Management   | 011u,
        NotifyCountChanged		= (uint)gc.Management   | 012u,
		NotifyUnifiedAlarm		= (uint)gc.Management   | 0x10u,

        /// <summary>
        /// Chatting requests run from 1 to 12, e.g. ChatRoomHistoryDelete = 0x0900000C, and the
        /// Noti-prefixed entries start at 0x20.
        /// </summary>
        ChatRoomList            = (uint)gc.Chatting     | 001u,
        ChatList                = (uint)gc.Chatting     | 002u,
        CreateChatRoom          = (uint)gc.Chatting     | 003u,
        ChatRoomInfo            = (uint)gc.Chatting     | 004u,
        ChangeRoomName          = (uint)gc.Chatting     | 005u,
        SendChat                = (uint)gc.Chatting     | 006u,
        ReadChat                = (uint)gc.Chatting     | 007u,
        ExitChatRoom            = (uint)gc.Chatting     | 008u,
        ChatterInvite           = (uint)gc.Chatting     | 009u,
        SetFavoriteChatRoom     = (uint)gc.Chatting     | 010u,
        ChatRoomHistoryList     = (uint)gc.Chatting     | 011u,
        ChatRoomHistoryDelete   = (uint)gc.Chatting     | 012u,
        NotiInvitedChatter      = (uint)gc.Chatting     | 0x20u,
        NotiCreatedChatRoom     = (uint)gc.Chatting     | 0x21u,
        NotiChangedChatRoomName = (uint)gc.Chatting     | 0x22u,
        NotiChangedFavorite     = (uint)gc.Chatting     | 0x23u,
        NotiChat                = (uint)gc.Chatting     | 0x24u,
        NotiExitChatRoom        = (uint)gc.Chatting     | 0x25u,
        NotiChatUnreadCount     = (uint)gc.Chatting     | 0x26u,

        FileUploadRequest       = (uint)gc.File         | 001u,
        FileUpload              = (uint)gc.File         | 002u,
        FileDownloadRequest     = (uint)gc.File         | 003u,
        FileDownload            = (uint)gc.File         | 004u,
        FileNotification        = (uint)gc.File         | 005u,
        FileDownloadCompleted   = (uint)gc.File         | 006u,

        ExGetAPIList            = (uint)gc.ExApi        | 001u,
        ExAccountInsert         = (uint)gc.ExApi        | 002u,
        ExAccountRemove         = (uint)gc.ExApi        | 003u,
        ExGetAccountList        = (uint)gc.ExApi        | 004u,
        ExAccountSync           = (uint)gc.ExApi        | 005u,

        /// <summary>
        /// ManagementApi commands run from 1 to 4; the next entry, NotifyForwardingPhoneBook, uses
        /// the WebDevice group instead.
        /// </summary>
        ApiRequestChat          = (uint)gc.ManagementApi| 001u,
        NotifyEFax              = (uint)gc.ManagementApi| 002u,
        ApiRequestMessage       = (uint)gc.ManagementApi| 003u,
        ApiRequestDialing       = (uint)gc.ManagementApi| 004u,
        /// <summary>
        /// WebDevice (0x21000000) | 0x21 gives 0x21000021, the only CommandCode member in that
        /// group.
        /// </summary>
        NotifyForwardingPhoneBook=(uint)gc.WebDevice    | 0x21u,

        /// <summary>
        /// Remote commands are 0x22000001 to 0x22000003.
        /// </summary>
        RemoteReq               = (uint)gc.Remote		| 001u,
        RemoteCtrlFail          = (uint)gc.Remote		| 002u,
        ScreenShareReq          = (uint)gc.Remote		| 003u,

        /// <summary>
        /// DorrodorMcid commands are 0x20000001 to 0x20000008.
        /// </summary>
        McidNotify              = (uint)gc.DorrodorMcid      | 001u,
        GetMcidUserInfo         = (uint)gc.DorrodorMcid      | 002u,
        McidConsultTransfer     = (uint)gc.DorrodorMcid      | 003u,
        McidConsultTransferOK   = (uint)gc.DorrodorMcid      | 004u,
        McidConsultTransferCancel=(uint)gc.DorrodorMcid      | 005u,
        McidInsertMemo          = (uint)gc.DorrodorMcid      | 006u,
        McidSendMemo            = (uint)gc.DorrodorMcid      | 007u,
        InfoChangeRequest       = (uint)gc.DorrodorMcid      | 008u,

		/// <summary>
		/// AddOnService bookmark commands start at 0x11, giving 0x0D000011 and 0x0D000012.
		/// </summary>
		GetMyBookmarkList		= (uint)gc.AddOnService | 0x11u,
		SetMyBookmarkInfo		= (uint)gc.AddOnService | 0x12u,
    };

    /// <summary>
    /// 에이젼트앱과의 요청코드
    /// </summary>
    public enum AgentCommandCode
    {
        /// <summary>
        /// AgentCommandCode is a plain int enum with no group bytes. A member without a value takes
        /// the previous value plus one, so ShowDialPad is 2 and HangUp is 6.
        /// </summary>
        PhoneCall = 1,
        ShowDialPad,
        CallTransfer,
        ShowPickup,
        ShowCallForwarding,
        HangUp,

        /// <summary>
        /// Each block restarts at a multiple of ten, and inserting a member inside a block shifts
        /// every implicit value after it.
        /// </summary>
        NotifyMissedCall = 10,

        SetPresence = 20,
        NotifyPresence,

        /// <summary>
        /// ShowUnifiedBox is 30, so ShowUnifiedMissed, ShowUnifiedOutBound, ShowUnifiedInBound and
        /// ShowMsgBroadCast are 31 to 34.
        /// </summary>
        ShowUnifiedBox = 30,
        ShowUnifiedMissed,
        ShowUnifiedOutBound,
        ShowUnifiedInBound,
		ShowMsgBroadCast,

        /// <summary>
        /// AgentAction and AgentExit are set explicitly to 40 and 41.
        /// </summary>
        AgentAction = 40,
        AgentExit = 41
    }
    #endregion
}
