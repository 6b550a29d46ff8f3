/*
 * Reads a remote screen mode from the JSON key "scr" of the header payload, after the base class
 * extracts the response fields.
 */
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.Core.Commanders.Events
{
    public class ScreenModeChangeEventArgs : CommandEventArgs
    {
        public RemoteScreenMode ScreenMode { get; private set; }

        public ScreenModeChangeEventArgs(Header header)            
            : base(header)
        {
            // Response와 Data 내용이 다르니 유의
            if (header.HasData)
            {
                var obj = DataUtils.JsonParser(header.DataToString(), "DisplayChangeEventArgs");
                if (obj != null)
                {
                    // The value is truncated to a byte before the enum cast; missing data or
                    // unparsable JSON leaves ScreenMode at the enum default.
                    ScreenMode = (RemoteScreenMode)((byte)Dorverix.Net.Json.JsonUtil.GetInt16Value(obj["scr"]));
                }
            }
        }
    }
}
