/*
 * Identifies a message by id together with the object that asked for it, built either from
 * explicit values or from a command header.
 */
using Dorverix.CafeMessenger.Core.Commands;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class MessageEventArgs : CommandEventArgs
	{
		public object Owner { get; set; }	// 필요할 때 caller를 식볌하건가 해당 폼을 오픈하기 위해 MainFormCommand 에서 사용된다.
		public long MessageID { get; set; }

        public MessageEventArgs(object owner, long msgId, bool success) :
            base()
        {
            this.Owner = owner;
            this.MessageID = msgId;
            this.Success = success;			
        }

		/// <summary>
		/// MessageID is left at 0 with this constructor.
		/// </summary>
		public MessageEventArgs(object owner, ICommandHeader header) : base(header)
		{
			this.Owner = owner;
		}
	}
}
