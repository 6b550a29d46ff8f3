/*
 * Tracks room membership on top of ChatRoomData as a list of ChatterSeqInfo entries keyed by
 * chatter id, each holding entered, read and exited sequence numbers. Adds, updates and removals
 * lock the list and raise ChatterCountChanged after the lock is released. Active counts skip
 * chatters marked exited. ChatRoomRapper simply holds a list of rooms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatRoomDetailData : ChatRoomData
	{
		public event EventHandler<ChatterCountChangedEventArgs> ChatterCountChanged;

		public List<ChatterSeqInfo> chatterIdList { get; private set; }
		/// <summary>
		/// Counts only entries whose isExited is false, so exited chatters stay in the list but
		/// drop out of the count.
		/// </summary>
		public int chatterCount
		{
			get
			{
				return chatterIdList.Count(chatter => chatter.isExited == false);
			}
		}
		/// <summary>
		/// True only when there are three or more active chatters; a two-person room is not
		/// multi-chat.
		/// </summary>
		public bool IsMultiChat
		{
			get
			{
				return (chatterCount > 2);
			}
		}

		public ChatRoomDetailData()
		{
			chatterIdList = new List<ChatterSeqInfo>();
		}

		/// <summary>
		/// Updates the entry whose id matches ignoring case, or appends a new one. The stored id is
		/// upper-cased, but the event carries the id as it was passed. The event is raised after
		/// the lock is released, so handlers do not run while chatterIdList is locked.
		/// </summary>
		public void AddChatterSeqInfo(string chatterId, long enteredSeq, long readSeq, long exitedSeq, bool isExited)
		{
			ActionType actionOut = ActionType.UnKnown;
			lock (chatterIdList)
			{
				// The match ignores case against stored ids, which are upper-cased.
				ChatterSeqInfo info = chatterIdList.FirstOrDefault(ct => string.Equals(ct.chatterId, chatterId, StringComparison.CurrentCultureIgnoreCase));
				if (info == null)
				{
					info = new ChatterSeqInfo()
					{
						chatterId = chatterId.ToUpper(),
						enteredSequence = enteredSeq,
						readSequence = readSeq,
						exitedSequence = exitedSeq,
						isExited = isExited,
					};

					chatterIdList.Add(info);

					actionOut = ActionType.Add;				
				}
				else
				{
					info.chatterId = chatterId.ToUpper();
					info.enteredSequence = enteredSeq;
					info.readSequence = readSeq;
					info.exitedSequence = exitedSeq;
					info.isExited = isExited;

					actionOut = ActionType.Modify;
				}
			}

			OnChatterCountChnaged(chatterId, actionOut);
		}

		public void RemoveChatterSeqInfo(string chatterId)
		{
			lock (chatterIdList)
			{
				ChatterSeqInfo info = chatterIdList.FirstOrDefault(ct => string.Equals(ct.chatterId, chatterId, StringComparison.CurrentCultureIgnoreCase));
				if (info != null)
				{
					chatterIdList.Remove(info);
				}
			}

			// Delete is reported even when no entry matched the id.
			OnChatterCountChnaged(chatterId, ActionType.Delete);
		}

		private void OnChatterCountChnaged(string chatterId, ActionType isAdd)
		{
			if (this.ChatterCountChanged != null)
			{
				this.ChatterCountChanged(this, new ChatterCountChangedEventArgs(chatterId, isAdd));
			}
		}

		public bool ReadLastSequece()
		{
			// lastChatSequence and readSequence come from ChatRoomData. For example, last 12 with
			// read 12 returns true, and last 13 with read 12 returns false.
			if (lastChatSequence > readSequence)
			{
				return false;
			}

			return true;
		}

		public bool HasUser(string chatterId)
		{
			ChatterSeqInfo info = chatterIdList.FirstOrDefault(ct => string.Equals(ct.chatterId, chatterId, StringComparison.CurrentCultureIgnoreCase));
			if (info == null)
			{
				return false;
			}

			// Unknown ids and entries marked exited both give false.
			return !info.isExited;
		}

		public class ChatterSeqInfo
		{
			public string chatterId { get; set; }
			public long enteredSequence { get; set; }
			public long readSequence { get; set; }
			public long exitedSequence { get; set; }
			public bool isExited { get; set; }

			public override bool Equals(object obj)
			{
				ChatterSeqInfo sInfo = obj as ChatterSeqInfo;
				if (sInfo == null)
				{
					return false;
				}

				// Equality compares chatterId only and is case-sensitive, unlike the
				// case-insensitive lookups in the outer class.
				return this.chatterId == sInfo.chatterId;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
		}

		public class ChatterCountChangedEventArgs : EventArgs
		{
			public string ChatterId { get; private set; }
			public ActionType Action { get; private set; }

			public ChatterCountChangedEventArgs(string chatterId, ActionType isAdd)
			{
				this.ChatterId = chatterId;
				this.Action = isAdd;
			}
		}

	}

	public class ChatRoomRapper
	{
		public List<ChatRoomData> roomList { get; private set; }

		public ChatRoomRapper()
		{
			roomList = new List<ChatRoomData>();
		}
	}
}
