/*
 * Declares the part of CafeCommand that exposes public events for messages, calls, voice mail,
 * stock sentences and voice recording. Each is a field-like EventHandler with its own argument
 * type. Subscribers attach handlers here, and nothing in this part raises them. Each event stays
 * null until a handler is added, so code raising one has to check for null or use a
 * null-conditional invoke.
 */
using Dorverix.CafeMessenger.Commands.Events;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
    {
        #region public event System.EventHandler<MessageEventArgs> SendMessageCompleted
        /// <summary>
        /// SendMessageCompleted, SetReadMessageCompleted and RecallSendMessageCompleted share
        /// MessageEventArgs, so one handler method can be attached to all three and can tell them
        /// apart only by which event it was registered on.
        /// </summary>
        public event System.EventHandler<MessageEventArgs> SendMessageCompleted;
        #endregion
        #region public event System.EventHandler<NotifyMesageEventArgs> NotifyMessage
        /// <summary>
        /// Unlike most events here, this name has no Completed suffix. Its argument type is spelled
        /// NotifyMesageEventArgs and must be referenced with that exact spelling.
        /// </summary>
        public event System.EventHandler<NotifyMesageEventArgs> NotifyMessage;
        #endregion


        #region public event System.EventHandler<GetDetailMessageEventArgs> GetDetailMessageCompleted
        public event System.EventHandler<GetDetailMessageEventArgs> GetDetailMessageCompleted;
        #endregion

        #region public event System.EventHandler<MessageEventArgs> SetReadMessageCompleted
        public event System.EventHandler<MessageEventArgs> SetReadMessageCompleted;
        #endregion

        #region public event System.EventHandler<DataTableEventArgs> SendMessageListReadCompleted
        public event System.EventHandler<DataTableEventArgs> SendMessageListReadCompleted;
        #endregion

        #region public event System.EventHandler<GetMessageListCompletedEventArgs> GetMessageListCompleted
        public event System.EventHandler<GetMessageListCompletedEventArgs> GetMessageListCompleted;
        #endregion

        #region public event System.EventHandler<MessageEventArgs> RecallSendMessageCompleted
        public event System.EventHandler<MessageEventArgs> RecallSendMessageCompleted;
        #endregion
        
        #region public event System.EventHandler<CallListEventArgs> GetCallListCompleted
        public event System.EventHandler<CallListEventArgs> GetCallListCompleted;
        #endregion

        #region public event System.EventHandler<MessageDeleteEventArgs> DeleteMessageCompleted
        public event System.EventHandler<MessageDeleteEventArgs> DeleteMessageCompleted;
        #endregion

        #region public event System.EventHandler<CallDeleteEventArgs> DeleteCallCompleted
        public event System.EventHandler<CallDeleteEventArgs> DeleteCallCompleted;
        #endregion

        #region public event System.EventHandler<CallEventArgs> SetReadMissedCallCompleted
        public event System.EventHandler<CallEventArgs> SetReadMissedCallCompleted;
        #endregion

        #region public event System.EventHandler<CommandEventArgs> SendNameCardCompleted
        /// <summary>
        /// Marked obsolete, so any code that subscribes to or raises this event gets a warning
        /// carrying the attribute's message. It is still declared and can still be attached to.
        /// </summary>
        [System.Obsolete("일단 단문메세지와 통합되어 사용사지 않음")]
        public event System.EventHandler<CommandEventArgs> SendNameCardCompleted;
        #endregion

        #region public event System.EventHandler<MessageServiceEventArgs> SendMessageServiceCompleted
        public event System.EventHandler<MessageServiceEventArgs> SendMessageServiceCompleted;
        #endregion

        #region public event System.EventHandler<VoiceMailListEventArgs> GetVoiceMailListCompleted
        public event System.EventHandler<VoiceMailListEventArgs> GetVoiceMailListCompleted;
        #endregion

        #region public event System.EventHandler<VoiceMailResponseEventArgs> SetConfirmVoiceMailCompleted
        public event System.EventHandler<VoiceMailResponseEventArgs> SetConfirmVoiceMailCompleted;
        #endregion

        #region public event System.EventHandler<VoiceMailDeleteEventArgs> DeleteVoiceMailCompleted
        public event System.EventHandler<VoiceMailDeleteEventArgs> DeleteVoiceMailCompleted;
        #endregion

        #region public event System.EventHandler<VoiceMailEventArgs> AlertVoiceMail
        /// <summary>
        /// Like NotifyMessage, this has no Completed suffix. It uses VoiceMailEventArgs rather than
        /// the list, confirm or delete argument types of the other voice mail events.
        /// </summary>
        public event System.EventHandler<VoiceMailEventArgs> AlertVoiceMail;
        #endregion

        #region public event System.EventHandler<UsefulSentenceEventArgs> PersonalUsefulSentenceCompleted
        public event System.EventHandler<UsefulSentenceEventArgs> PersonalUsefulSentenceCompleted;
        #endregion

        #region public event System.EventHandler<CommandEventArgs> VoiceRecordingActionCompleted
        /// <summary>
        /// Typed with the general CommandEventArgs, as SendNameCardCompleted is, rather than with a
        /// recording-specific argument type.
        /// </summary>
        public event System.EventHandler<CommandEventArgs> VoiceRecordingActionCompleted;
        #endregion
    }
}
