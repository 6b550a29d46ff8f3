/*
 * Bit flags for name display, in which None holds bit value 1 rather than zero.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
	[Flags]
	internal enum NameViewType
	{

		None = 1,

		UserId = 2,

		Department = 4
	}
}
