/*
 * Command event data that also carries the ErrorEventArgs describing a failure, with the string
 * payload passed on to the base class.
 */
namespace Dorverix.CafeMessenger.Core.Commands
{
	/// <summary>
	/// Summary description for CommandErrorEventArgs.
	/// </summary>
	public class CommandErrorEventArgs : CommandCoreEventArgs
	{
        private ErrorEventArgs m_error;

        public ErrorEventArgs Error
        {
            get { return m_error;}
        }

        public CommandErrorEventArgs(ICommandHeader header, string data, ErrorEventArgs error)
			: base (header, data)

		{
            m_error = error;
        }
	}
}
