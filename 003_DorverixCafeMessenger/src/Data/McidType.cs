namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// MCID exchange type
    /// </summary>
    public enum McidType
    {
        UnKnown = 0,
        Customer = 1,
        Employee = 2,
        Multiple = 3,

        //for extension numbers
        Personal = 9,
        /// <summary>
        /// Ad to Surf take 4 to 8, below Personal (9) though declared after it.
        /// </summary>
        Ad = 4,
        Comp = 5,
        Notify = 6,
        Steering = 7,
        Surf = 8,
    }
}
