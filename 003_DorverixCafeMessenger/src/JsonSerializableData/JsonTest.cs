/*
 * Deserializes a JSON string into ChatData and discards the result; parse errors propagate to the
 * caller.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	using Newtonsoft.Json;

	public class JsonTest
	{
		public static void JsonSerializeTest(string jsonStr)
		{
			//json to object
			ChatData chatData = JsonConvert.DeserializeObject<ChatData>(jsonStr);
		}
	}
}
