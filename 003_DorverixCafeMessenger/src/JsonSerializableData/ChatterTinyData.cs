/*
 * Pairs a chatter id with an info string; the parameterless constructor sets both to empty
 * strings.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatterTinyData
	{
		public string chatterId { get; set; }
		public string chatterInfo { get; set; }

		public ChatterTinyData() : this(string.Empty, string.Empty)
		{
		}
		public ChatterTinyData(string chatterId, string chatterInfo)
		{
			this.chatterId = chatterId;
			this.chatterInfo = chatterInfo;
		}
	}
}
