/*
 * Turns chat records received as ChatData and ChatRoomData into the WPF ChatModel and
 * ChatRoomModel objects that the chat views bind to. Both converters cast the record's content
 * with 'as' to ChatFileData, ChatImageData, ChatEmoticonData or ChatUserEmoticonData according to
 * the chat type. If the cast yields null they only log an error, so the content is expected to
 * have been made typed first by CorrectChatContents. The file, image and emoticon branches fill
 * the model's file fields, emoticon code and a thumbnail decoded from a Base64 string, while other
 * types keep the content as text. All methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.WpfControls;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
    /// 채팅의 Data에 대한 변환매핑 (ChatDataToChatModel, ChatRoomInfoToChatRoomModel)
    /// </summary>
    class ChatConverter
    {
		#region [ 변환 관련 메소드 ]
		/// <summary>
		/// ChatData => WPF용 Chat Model
		/// </summary>
		/// <param name="chat"></param>
		/// <returns></returns>
        internal static ChatModel ChatDataToChatModel(ChatData chat, bool isCompleted) 
		{
			// A null record yields a null model, so callers must accept a null result.
			if (chat == null) return null;

			// The same upper-cased chatter id feeds both UserId and MyInfo.ItisMe, so UserId and
			// ItsMe come from one form of the id; an empty chatTime falls back to the local
			// current time instead of being parsed.
			ChatModel chatModel = new ChatModel
			{
				RoomId = chat.roomId,
				ChatId = chat.chatId,
				Sequence = chat.chatSequence,
				UserId = chat.chatterId.ToUpper(), 
				UserDispInfo = chat.chatterInfo,
				Time = String.IsNullOrEmpty(chat.chatTime) ? DateTime.Now : DateTime.Parse(chat.chatTime), 
				ChatType = (ChatType)chat.chatType,
				IsCompleted = isCompleted,
                ItsMe = MyInfo.ItisMe(chat.chatterId.ToUpper()),
			};

			// Content를 채팅타입에 따라서 받을 데이터가 다르므로 체크한다
            switch ((ChatType)chat.chatType)
            {
                // For a file chat, the display text is the file name behind a prefix, and the same
                // text is also added to ChatContentList.
                case ChatType.File:
                    ChatFileData fData = chat.chatContent as ChatFileData;
					// On a failed cast the error is logged and the model keeps its defaults for
					// content, file name and size; the model is still returned to the caller.
					if (fData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", chat.roomId, chat.chatterId, chat.chatContent, chat.chatType);
						break;
					}
					chatModel.ChatContent = string.Format("[파일]{0}", fData.fileName);
					chatModel.ChatContentList.Add(string.Format("[파일]{0}", fData.fileName));
					chatModel.FileName = fData.fileName;
					chatModel.FileSize = fData.fileSize;
					// TransmittedFileSize is set equal to FileSize only when a file already exists
					// at fileFullName on this machine; otherwise it is left unset.
					if (System.IO.File.Exists(fData.fileFullName))
					{
						chatModel.TransmittedFileSize = fData.fileSize;
					}
                    break;
                // Image chats reuse the file prefix for their text but, unlike file chats, add
                // nothing to ChatContentList.
                case ChatType.Image:
                    ChatImageData iData = chat.chatContent as ChatImageData;
					if (iData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", chat.roomId, chat.chatterId, chat.chatContent, chat.chatType);
						break;
					}
					chatModel.ChatContent = string.Format("[파일]{0}", iData.fileName);
					chatModel.FileName = iData.fileName;
					chatModel.FileSize = iData.fileSize;
					if (System.IO.File.Exists(iData.fileFullName))
					{
						chatModel.TransmittedFileSize = iData.fileSize;
					}

					// Thumbnail decoding is wrapped so that a bad Base64 string only costs the
					// preview image; the rest of the model is kept.
					try
					{
						System.Drawing.Image img = ImageUtils.Base64StringToImage(iData.thumbnaill, true);
						if (img != null)
							chatModel.SetThumnailImage((System.Drawing.Bitmap)img);
					}
					catch (Exception fx)
					{
						LogUtil.ERROR("[ChatConverter.ChatDataToChatModel] Thumnail Image Convert Fail!! ChatType:{0} \r\nEx:{1}", chat.chatType, fx);
					}
                    break;
				case ChatType.Emoticon:
                    ChatEmoticonData eData = chat.chatContent as ChatEmoticonData;
					if (eData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", chat.roomId, chat.chatterId, chat.chatContent, chat.chatType);
						break;
					}
					// Built-in emoticons carry only a name, stored as EmoticonCode; no thumbnail
					// is decoded for them.
					chatModel.EmoticonCode = eData.name;
                    break;
				// User emoticons carry both a name and a Base64 thumbnail, decoded the same way as
				// for images.
				case ChatType.UserEmoticon:
                    ChatUserEmoticonData ueData = chat.chatContent as ChatUserEmoticonData;
					if (ueData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", chat.roomId, chat.chatterId, chat.chatContent, chat.chatType);
						break;
					}
					chatModel.EmoticonCode = ueData.name;

					try
					{
						System.Drawing.Image img = ImageUtils.Base64StringToImage(ueData.thumbnaill, true);
						if (img != null)
							chatModel.SetThumnailImage((System.Drawing.Bitmap)img);
					}
					catch (Exception fx)
					{
						LogUtil.ERROR("[ChatConverter.ChatDataToChatModel] Thumnail Image Convert Fail!! ChatType:{0} \r\nEx:{1}", chat.chatType, fx);
					}
                    break;
                // Text and every other type: the content's string form is stored both as
                // ChatContent and through SetChatContent.
                default:
                    chatModel.ChatContent = chat.chatContent.ToString();
					chatModel.SetChatContent(chat.chatContent.ToString());
                    break;
            }
			// The source record is kept on the model so that later handlers can reach the raw
			// data.
			chatModel.ChatData = chat;
            return chatModel;
        }

		/// <summary>
		/// 채팅방정보 => WPF용 ChatRoom Model
		/// </summary>
		/// <param name="room"></param>
		/// <returns></returns>
		internal static ChatRoomModel ChatRoomInfoToChatRoomModel(ChatRoomData room, bool isSilverMode)
		{
			// A null room yields a null model.
			if (room == null) return null;

			// Silver mode enlarges both the room name and the preview text from 12 to 16.
			ChatRoomModel roomModel = new ChatRoomModel
			{
				RoomId = room.roomId,
				RoomName = room.roomName,
				Favorite = room.favorite,
				NewChatCount = room.newChatCount,
				RoomNameFontSize = isSilverMode ? 16 : 12,
				ChatContentFontSize = isSilverMode ? 16 : 12,
			};

			// The last chat is summarized as a lightweight ChatModel carrying only the room's
			// enteredSequence as Sequence and the parsed last chat time; room id, chat id and
			// sender are not set on it.
			ChatModel chatModel = new ChatModel()
			{
				Sequence = room.enteredSequence,
				Time = DateTime.Parse(room.lastChatTime)
			};

			// Same type dispatch as ChatDataToChatModel, except that files and images get
			// TransmittedFileSize 0 without any check of the local disk.
			switch ((ChatType)room.lastChatType)
			{
				case ChatType.File:
					ChatFileData fData = room.lastChatContent as ChatFileData;
					if (fData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instance or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", room.roomId, room.lastChatSequence, room.lastChatContent, room.lastChatType);
						break;
					}
					chatModel.ChatContent = string.Format("[파일]{0}", fData.fileName);
					chatModel.FileName = fData.fileName;
					chatModel.FileSize = fData.fileSize;
					chatModel.TransmittedFileSize = 0;
					break;
				case ChatType.Image:
					ChatImageData iData = room.lastChatContent as ChatImageData;
					if (iData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instance or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", room.roomId, room.lastChatSequence, room.lastChatContent, room.lastChatType);
						break;
					}
					chatModel.ChatContent = string.Format("[파일]{0}", iData.fileName);
					chatModel.FileName = iData.fileName;
					chatModel.FileSize = iData.fileSize;
					chatModel.TransmittedFileSize = 0;

					try
					{
						System.Drawing.Image img = ImageUtils.Base64StringToImage(iData.thumbnaill, true);
						if (img != null)
							chatModel.SetThumnailImage((System.Drawing.Bitmap)img);
					}
					catch (Exception fx)
					{
						LogUtil.ERROR("[ChatConverter.ChatDataToChatModel] Thumnail Image Convert Fail!! ChatType:{0} \r\nEx:{1}", room.lastChatType, fx);
					}
					break;
				case ChatType.Emoticon:
					ChatEmoticonData eData = room.lastChatContent as ChatEmoticonData;
					if (eData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", room.roomId, room.lastChatSequence, room.lastChatContent, room.lastChatType);
						break;
					}
					chatModel.EmoticonCode = eData.name;
					break;
				case ChatType.UserEmoticon:
					ChatUserEmoticonData ueData = room.lastChatContent as ChatUserEmoticonData;
					if (ueData == null)
					{
						LogUtil.ERROR("[ChatConverterChatDataToCahtModel] ChatContent is not ChatFileData Instanse or null!! : ChatType:{3} room:{0} User:{1} Contents:{2}", room.roomId, room.lastChatSequence, room.lastChatContent, room.lastChatType);
						break;
					}
					chatModel.EmoticonCode = ueData.name;

					try
					{
						System.Drawing.Image img = ImageUtils.Base64StringToImage(ueData.thumbnaill, true);
						if (img != null)
							chatModel.SetThumnailImage((System.Drawing.Bitmap)img);
					}
					catch (Exception fx)
					{
						LogUtil.ERROR("[ChatConverter.ChatDataToChatModel] Thumnail Image Convert Fail!! ChatType:{0} \r\nEx:{1}", room.lastChatType, fx);
					}
					break;
				default:
					// Text previews use only the string form; unlike ChatDataToChatModel,
					// SetChatContent is not called here.
					chatModel.ChatContent = room.lastChatContent.ToString();
					break;
			}
			
			// The preview model is attached to the room, which becomes the method's result.
			roomModel.LastChatMessage = chatModel;

			return roomModel;
		}
		#endregion

		#region [ 채팅 Content에 대한 Convert 관련 ]

		/// <summary>
		/// Corrects each record in place; the list itself is not changed, and null entries are
		/// skipped by the single-record overload.
		/// </summary>
		internal static void CorrectChatContents(List<ChatData> list)
		{
			foreach (ChatData chat in list)
			{
				CorrectChatContents(chat);
			}
		}

		/// <summary>
		/// 채팅의 Content를 ChatType에 맞게 변환을 시켜준다.
		/// </summary>
		/// <param name="chat"></param>
        internal static void CorrectChatContents(ChatData chat)
        {
			// Records without content are left untouched rather than being turned into an empty
			// string.
			if (chat == null || chat.chatContent == null) return;

			// The typed result replaces the raw content, so running this before
			// ChatDataToChatModel lets that method's casts succeed.
			chat.chatContent = CorrectChatContents((ChatType)chat.chatType, chat.chatContent);
        }

		/// <summary>
		/// Parses the content's string form as JSON into the payload class for the chat type; other
		/// types become plain strings. Null content yields an empty string, and a parse failure is
		/// logged and also yields an empty string, so no exception reaches the caller. Example: an
		/// Image chat whose content is a JSON object string becomes a ChatImageData; if that text
		/// is not valid JSON the result is string.Empty.
		/// </summary>
		internal static object CorrectChatContents(ChatType chatType, object chatContent)
		{
			if (chatContent == null) return string.Empty;
			
			try
			{
				switch (chatType)
				{
					case ChatType.File:
						// The content is parsed from its ToString text, so for these four types
						// that text must be JSON.
						ChatFileData fData = Newtonsoft.Json.JsonConvert.DeserializeObject<ChatFileData>(chatContent.ToString());
						return fData;
					case ChatType.Image:
						ChatImageData iData = Newtonsoft.Json.JsonConvert.DeserializeObject<ChatImageData>(chatContent.ToString());
						return iData;
					case ChatType.Emoticon:
						ChatEmoticonData eData = Newtonsoft.Json.JsonConvert.DeserializeObject<ChatEmoticonData>(chatContent.ToString());
						return eData;
					case ChatType.UserEmoticon:
						ChatUserEmoticonData ueData = Newtonsoft.Json.JsonConvert.DeserializeObject<ChatUserEmoticonData>(chatContent.ToString());
						return ueData;
					default:
						return chatContent.ToString();
				}
			}
			catch (Exception x)
			{
				LogUtil.DLog.ERROR("[ChatConverter.CorrectChatContents] ChatContents Convert Fail!! ChatType:{0} Data:{1} Ex:{2}", chatType, chatContent, x);
			}

			return string.Empty;
		}

		#endregion
	}
}
