/*
 * Builds the connection-access event data. When the header carries data, its JSON body is parsed
 * into a ClientInfo describing the requesting client, built from the fields rTy, cTy, mac, macNm,
 * ip, pwd, uId and uNm. The success flag from the base is not consulted before parsing.
 */
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Data;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 내부-접속요청 처리
    /// </summary>
    internal class MainConnAccessEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 요청한 클라이언트 정보
        /// </summary>
        public ClientInfo AccessClientInfo { get; private set; }

        public MainConnAccessEventArgs(Header header)
            : base(header)
        {
            // Without data, or when the parser returns null, AccessClientInfo stays null, so
            // handlers must test it before reading client details.
            if (header.HasData)
            {
                JsonObjectCollection jsonObjs = Core.DataUtils.JsonParser(header.DataToString(), "AccessRequestEventArgs");
                if (jsonObjs != null)
                {
                    // Arguments go to the ClientInfo constructor by position, so their order must
                    // match its parameter list. rTy and cTy are read as Int32 and cast to the
                    // enums without a range check, so an unknown number becomes an unnamed enum
                    // value.
                    AccessClientInfo = new ClientInfo((RemoteRoomType)jsonObjs["rTy"].GetInt32Value(),
                                                        (RemoteClientType)jsonObjs["cTy"].GetInt32Value(),
                                                        jsonObjs["mac"].GetStringValue(),
                                                        jsonObjs["macNm"].GetStringValue(),
                                                        jsonObjs["ip"].GetStringValue(),
                                                        jsonObjs["pwd"].GetStringValue(),
                                                        jsonObjs["uId"].GetStringValue(),
                                                        jsonObjs["uNm"].GetStringValue());
                }
            }
        }
    }
}
