/*
 * Builds unified-box requests as JSON commands and routes the server's replies for this box to
 * per-command handlers. A request stores its original JSON body and an optional callback on a
 * Command, and sends it. When a reply arrives, ReceiveCommand switches on the header's command
 * code and calls the matching handler. The SMS delete handler then finds that same Command again
 * by the reply's unique id and reads its result from the stored request body, not from the reply.
 */
namespace Dorverix.CafeMessenger.Commands {
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Xml;
	
	using Dorverix.CafeMessenger;
	using Dorverix.CafeMessenger.Commands.Events;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.Data;
	using Dorverix.CafeMessenger.Data.DataTables;
	using Dorverix.CafeMessenger.Data.Info;
	using Dorverix.Net.Json;

	using CommandType = Dorverix.CafeMessenger.Core.Commands.CommandType;
	
	partial class CafeCommand {
		private sealed partial class UnifiedBox : Base {
			/// <summary>
			/// Dates go out as eight-digit day strings, so a time of day is dropped; for example, 5
			/// March 2024 14:30 becomes "20240305". msgIDs is sent as one string, and the reply
			/// handler later splits it on commas.
			/// </summary>
			internal void DeleteSMSRequest(object control, Action<SMSDeleteEventArgs> callback, DeleteType delType, DateTime sDate, DateTime eDate, string msgIDs) {
				ICommandHeader header = CreateHeader(CommandType.Organization, 83886209U, CommandDataType.ByJson);
				string data = string.Empty;
				JsonObjectCollection jsonBody = new JsonObjectCollection();
				jsonBody.Add(new JsonNumericValue("delType", (byte)delType));
				jsonBody.Add(new JsonStringValue("sDate", sDate.ToString("yyyyMMdd")));
				jsonBody.Add(new JsonStringValue("eDate", eDate.ToString("yyyyMMdd")));
				jsonBody.Add(new JsonStringValue("msgID", msgIDs));
				data = jsonBody.ToString();

				Command command = new Command(control, header, data);
				// The callback rides on the Command so that the reply handler can find it again by
				// unique id after the round trip.
				command.CallbackHandler = callback;

				this.SendCommand(command);
			}

			/// <summary>
			/// Command is looked up first because its Data holds the request body; delType and
			/// msgID are read back from that stored request, not from the reply. If the reply is
			/// not successful, nothing is parsed, no callback runs and e.Handled stays unset.
			/// </summary>
			private void DeleteSmsReceiverNumResponse(InternalCommandEventArgs e) {
				Command command = Manager.GetCommandItem(e.Header.UniqueId);
				SMSDeleteEventArgs eventArgs = new SMSDeleteEventArgs(e.Header.ResponseSuccess);

				if (eventArgs.Success) {
					// When the Command is no longer found, jsonResult is null, so the callback is
					// skipped but the event is still marked handled.
					JsonObjectCollection jsonResult = command != null ? JsonUtil.JsonParser(command.Data, "DeleteSMSReseponse") : null;
					if (jsonResult != null) {
						eventArgs.DeleteType = (DeleteType)JsonUtil.GetByteValue(jsonResult["delType"]);
						string ids = JsonUtil.GetStringValue(jsonResult["msgID"]);
						if (!string.IsNullOrEmpty(ids)) {
							// Each comma-separated piece must parse as a whole number: "12,34"
							// yields 12 and 34, while a blank piece such as in "12,,34" makes
							// Convert.ToInt64 throw.
							string[] msgIDs = ids.Split(new char[] { ',' });
							foreach (string item in msgIDs) {
								eventArgs.Items.Add(Convert.ToInt64(item));
							}
						}

						// The callback receives the event args, carrying the echoed delete type
						// and ids, only after all ids have been parsed.
						if (command != null && command.CallbackHandler != null) {
							command.CallbackHandler.DynamicInvoke(new object[] { eventArgs });
						}
					}

					e.Handled = true;
				}
			}

			protected override void ReceiveCommand(InternalCommandEventArgs e) {
				// A code with no matching case falls out of the switch without calling a handler,
				// so e.Handled is left as it was.
				CommandCode code = (CommandCode)e.Header.CommandCode;

				switch (code) {
					case CommandCode.SendMessage:
						SendMessageResponse(e);
						break;

					case CommandCode.NotifyMessage:
						NotifyMesageResponse(e);
						break;

					case CommandCode.GetDetailMessage:
						GetDetailMessageResponse(e);
						break;

					case CommandCode.SetReadMessage:
						SetReadMessageResponse(e);
						break;

					case CommandCode.GetMessageList:
						GetMessageListResponse(e);
						break;

					case CommandCode.RecallSendMessage:
						RecallMessageResponse(e);
						break;

					case CommandCode.GetCallList:
						GetCallListResponse(e);
						break;

					case CommandCode.MessageDelete:
						DeleteMessageResponse(e);
						break;

					case CommandCode.CallDelete:
						DeleteCallReseponse(e);
						break;

					case CommandCode.SetReadMissedCall:
						SetReadMissedCallResponse(e);
						break;

					case CommandCode.SendMessageService:
						SendMessageServiceResponse(e);
						break;

					case CommandCode.AlertVoiceMail:
						AlertVoiceMailResponse(e);
						break;
					case CommandCode.SetReadVoiceMail:
						SetConfirmVoiceMailResponse(e);
						break;
					case CommandCode.GetVoiceMailList:
						GetVoiceMailListResponse(e);
						break;
					case CommandCode.VoiceMailDelete:
						DeleteVoiceMailResponse(e);
						break;
					case CommandCode.PersonalUsefulSentences:
						PersonalUsefulSentenceResponse(e);
						break;
					case CommandCode.VoiceRecordingAction:
						VoiceRecordingActionResponse(e);
						break;
					case CommandCode.GetVoiceRecordingList:
						GetVoiceRecordingListResponse(e);
						break;
					case CommandCode.NotifyVoiceRecording:
						NotifyVoiceRecordingResponse(e);
						break;
					case CommandCode.DeleteVoiceRecording:
						DeleteVoiceRecordingResponse(e);
						break;

					//통합이력 목록조회
					case CommandCode.UnifiedHistory:
						GetUnifiedHistoryResponse(e);
						break;

					case CommandCode.UnifiedHistoryAlarmSearch:
						GetUnifiedHistoryAlarmResponse(e);
						break;
					//회의목록조회
					case CommandCode.GetConferenceList:
						GetVideoConferenceListResponse(e);
						break;

					case CommandCode.GetMailList:
						GetMailListResponse(e);
						break;

					case CommandCode.GetFaxList:
						GetEfaxListResponse(e);
						break;

					case CommandCode.ModifyCallMemo:
						SetCallMemoResponse(e);
						break;

					case CommandCode.GetSmsRecvNumHistory:
						GetSmsReceiverNumHistoryResponse(e);
						break;

					case CommandCode.GetSmsRecvNumDel:
						DeleteSmsReceiverNumResponse(e);
						break;

					case CommandCode.GetSmsHistory:
						GetSMSListResponse(e);
						break;

					case CommandCode.GetMtRoomList:
						GetMeetRoomListResponse(e);
						break;
					case CommandCode.ConfirmMtRoom:
						PasswordCheckResponse(e);
						break;
				} //switch--
			}

			/// <summary>
			/// These delegate types let shared parsing code take a custom reader for attachments,
			/// receivers or row filling.
			/// </summary>
			private delegate TinyFileInfoCollection AttachFilesHandler(XmlReader reader);
			private delegate void CustomDataRowInfoSet(DataRow row, object info);
			private delegate TinyReceiverInfoCollection MessageReceiversHandler(XmlReader reader);
		}
	}
}
