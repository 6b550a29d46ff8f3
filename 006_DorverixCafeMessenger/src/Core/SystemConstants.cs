/*
 * Holds the UTF-8 encoding as a public, settable static field.
 */
namespace Dorverix.CafeMessenger.Core
{
    using System.Text;

    internal class SystemConstants
    {
        public static Encoding Encoding = Encoding.UTF8;
    }
}
