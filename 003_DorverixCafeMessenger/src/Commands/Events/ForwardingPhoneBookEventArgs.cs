/*
 * Wraps an array of forwarding phone book entries. The parameterless constructor leaves List null,
 * and List can be replaced only inside the assembly.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Core.Commands;
    using Dorverix.CafeMessenger.Data.Info;


    public class ForwardingPhoneBookEventArgs:CommandEventArgs
    {
        public ForwardingPhoneBookInfo[] List { get; internal set; }
        
        public ForwardingPhoneBookEventArgs():base()
        {
        }

        public ForwardingPhoneBookEventArgs(ForwardingPhoneBookInfo[] list)
        {
            List = list;
        }
    }
}
