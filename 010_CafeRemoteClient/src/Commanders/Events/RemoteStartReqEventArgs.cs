/*
 * Builds the remote-start request data. When the header carries data, the JSON body supplies the
 * room number, password and screen mode from the fields rNo, pwd and scr. The base success flag is
 * not checked, and all three properties keep their defaults when data is missing or parsing yields
 * null.
 */
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Net.Protocols;
using System;
using Dorverix.Net.Json;
using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 내부-원격접속시작 요청
    /// </summary>
    internal class RemoteStartReqEventArgs : CommandEventArgs
    {
        public string RoomNo { get; private set; }
        public string Password { get; private set; }
        public RemoteScreenMode ScreenMode { get; private set; }

        public RemoteStartReqEventArgs(Header header) :
            base(header)
        {
            // Without data, RoomNo and Password are null and ScreenMode is the enum's zero value,
            // not the All fallback used below.
            if (header.HasData)
            {
                JsonObjectCollection jsonObjs = DataUtils.JsonParser(header.DataToString(), "InternalRemoteJoinResponsed");
                if (jsonObjs != null)
                {
                    RoomNo = jsonObjs["rNo"].GetStringValue();
                    Password = jsonObjs["pwd"].GetStringValue();
                    // The argument passes All as the fallback value. The Int16 result is cast
                    // to RemoteScreenMode without a range check.
                    ScreenMode = (RemoteScreenMode)(jsonObjs["scr"].GetInt16Value((Int16)RemoteScreenMode.All));
                }
            }
        }
    }
}
