/*
 * Event arguments that carry a message info object, exposed as read-only after construction.
 */
using System;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data
{
	public class MessageInfoEventArgs : EventArgs
	{
		private MessageInfoBase _info;
		public MessageInfoBase Info
		{
			get { return _info; }
		}

		public MessageInfoEventArgs(MessageInfoBase info)
		{
			_info = info;
		}
	}
}
