/*
 * Extracts a room number and a password from the JSON keys "rNo" and "pwd" of the header payload,
 * after the base class reads the response fields.
 */
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.Core.Commanders.Events
{
    public class JoinScreenShareEventArgs : CommandEventArgs
    {
        public string RoomNo { get; private set; }
        public string Password { get; private set; }

        public JoinScreenShareEventArgs(Header header)
            : base(header)
        {
            // Response와 Data 내용이 다르니 유의

            if (header.HasData)
            {
                var jsonData = DataUtils.JsonParser(header.DataToString(), "JoinScreenShareEventArgs");
                // JsonParser returns null on malformed text, so both properties then stay null, as
                // they also do when the header has no data.
                if(jsonData != null)
                {
                    RoomNo = Dorverix.Net.Json.JsonUtil.GetStringValue(jsonData["rNo"]);
                    Password = Dorverix.Net.Json.JsonUtil.GetStringValue(jsonData["pwd"]);
                }
            }
        }
    }
}
