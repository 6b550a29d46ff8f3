using System;

namespace Dorverix.Windows
{
	/// <summary>
	/// What an edit dialog is opened for. Callers name the same mode in several words: the words
	/// for adding share one value, and so do those for changing an existing item.
	/// </summary>
	public enum EditMode
	{
		Read,
		Add,
		Modify,
		Delete,

		Insert = Add,
		New = Add,
		Append = Add,
		Edit = Modify,
		Update = Modify,
	}
}
