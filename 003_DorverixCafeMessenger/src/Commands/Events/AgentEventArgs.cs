/*
 * Adds no members of its own and inherits the id, window handle and SetSuccess.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	public class AgentEventArgs : AgentCommandEventArgs {
		
	}
	
}
