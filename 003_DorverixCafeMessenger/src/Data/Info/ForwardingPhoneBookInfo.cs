/*
 * Holds a name and a telephone number as two settable strings, with no checks.
 */
namespace Dorverix.CafeMessenger.Data.Info
{
    public class ForwardingPhoneBookInfo
    {
        #region Property
        public string Name { get; set; }
        public string Telephone { get; set; }

        #endregion
    }
}
