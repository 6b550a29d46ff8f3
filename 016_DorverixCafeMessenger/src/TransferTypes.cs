/*
 * Transfer kinds: General is 1 and Consult is 2, so zero is not a member.
 */
namespace Dorverix.CafeMessenger
{
	public enum TransferTypes
	{
		General = 1,
		Consult = 2
	}
}
