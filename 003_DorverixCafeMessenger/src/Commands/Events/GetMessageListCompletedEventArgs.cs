/*
 * Returns message list records with the message class and type they belong to. MessageDataList
 * starts empty, but any caller can replace it, including with null.
 */
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Common;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class GetMessageListCompletedEventArgs : CommandEventArgs
	{
        public MessageClass MessageClass { get; set; }
        public MessageType MessageType { get; set; }
        public List<MessageListData> MessageDataList { get; set; }

        public GetMessageListCompletedEventArgs(bool success) : base(success)
        {
            MessageDataList = new List<MessageListData>();
        }
	}
}
