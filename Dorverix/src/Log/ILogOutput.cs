using System;

namespace Dorverix.Log
{
	/// <summary>
	/// An object that writes itself as one log line and reads itself back from it. Write/Read use
	/// the short readable form, WriteFull/ReadFull the complete form. The overloads without a
	/// separator use the implementer's own default separator.
	/// </summary>
	public interface ILogOutput
	{
		string Write();
		string Write(string separator);
		void Read(string data, string remarks);
		void Read(string data, string separator, string remarks);

		string WriteFull();
		string WriteFull(string separator);
		void ReadFull(string data, string remarks);
		void ReadFull(string data, string separator, string remarks);
	}
}
