/*
 * Wraps a list of room id strings that is empty after construction.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatRoomIDRapper
	{
        public List<string> roomIdList { get; set; }

        public ChatRoomIDRapper()
		{
			roomIdList = new List<string>();
		}
	}
}
