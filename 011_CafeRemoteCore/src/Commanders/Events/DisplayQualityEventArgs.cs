/*
 * Reads a display quality mode from the JSON key "dq" in the header payload, on top of the
 * response fields that the base class extracts.
 */
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.Core.Commanders.Events
{
    public class DisplayQualityEventArgs : CommandEventArgs
    {
        public DispQualityMode DispQuality { get; private set; }

        public DisplayQualityEventArgs(Header header)
            : base(header)
        {
            // Response와 Data 내용이 다르니 유의
            if(header.HasData)
            {
                var obj = DataUtils.JsonParser(header.DataToString(), "ScreenChangeEventArgs");
                if(obj != null)
                {
                    // The Int16 is narrowed to a byte before the enum cast, so in the default
                    // unchecked context 300 becomes 44. Without data, or when parsing fails,
                    // DispQuality stays at its default.
                    DispQuality = (DispQualityMode)((byte)Dorverix.Net.Json.JsonUtil.GetInt16Value(obj["dq"]));
                }
            }
        }
    }
}
