/*
 * Size modes that a main form reports through ISilverMode.SizeMode.
 */
namespace Dorverix.CafeMessenger
{
    public enum SizeMode
    {
        Normal                          = 1,
        Medium                          = 3,
        Silver                          = 2
    }
}
