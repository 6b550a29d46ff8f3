/*
 * Carries the outcome of a command telegram to event handlers. The constructor copies the response
 * code, payload and data type out of a response header, and for a failed JSON response it also
 * reads a "msg" text into Message. Subclasses call this constructor first and then parse the same
 * header payload into their own typed properties. SetResponseData lets callers fill in or
 * overwrite the result directly.
 */
using CafeRemote.Core.Commands;
using CafeRemote.Core.Net.Protocols;
using System;

namespace CafeRemote.Core.Commanders.Events
{
    public class CommandEventArgs : EventArgs
    {
        /// <summary>
        /// Only code 1 counts as success; a header that is not a response leaves ResponseCode at 0,
        /// so Success is false.
        /// </summary>
        public bool Success { get { return (ResponseCode == 1); } }
        public short ResponseCode { get; private set; }
        public DataTypes ResponseDataType { get; private set; }
        public string Message { get; private set; }
        public virtual bool HasResponseData { get { return (ResponseData != null); } }
        public object ResponseData { get; protected set; }
        public object Tag { get; set; }

        public CommandEventArgs() { }
        public CommandEventArgs(Header header)
        {            
            // Headers of any other telegram mode leave every response property at its default.
            if (header.TelegMode == TelegramTypes.D_Response)
            {
                ResponseCode = header.ResponseCode;
                ResponseData = header.Data;
                ResponseDataType = header.DataType;

                // 실패 메시지를 별도 처리
                if (ResponseCode != 1 && HasResponseData
                    && ResponseDataType == DataTypes.Json)
                {
                    // Parse or lookup failures are logged and swallowed, and Message then stays
                    // null.
                    try
                    {
                        var jsonDic = DataUtils.JsonParser(header.DataToString(), "CommandEventArgs.SetResponseData");
                        if (jsonDic != null)
                        {
                            Message = Dorverix.Net.Json.JsonUtil.GetStringValue(jsonDic["msg"]);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogUtil.Warning("[CommandEventArgs.CommandEventArgs] Fail Message Setting Err: {0}", ex);
                    }
                }
            }
        }

        public void SetResponseData(ResponseCodes resCode, object data, DataTypes dataType)
        {
            SetResponseData((short)resCode, data, dataType);
        }

        public void SetResponseData(short resCode, object data, DataTypes dataType)
        {
            ResponseCode = resCode;            
            ResponseData = data;
            ResponseDataType = dataType;
        }        
    }
}
