/*
 * Holds one command event's payload: a header, a data string, a window handle and start and end
 * times. UniqueID and the request, response and notify flags are read through the header, and each
 * gives null or false when the header is null instead of throwing. The constructors differ in how
 * they fill the header and times: with no arguments a version-1 header and the current local time,
 * with two arguments times of DateTime.MinValue, with four the given times.
 */
using System;

namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// コマンドイベントにセットされるパラメータを格納するクラスです。
    /// </summary>
    public class WMCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Only constructors set Header, and the two- and four-argument ones accept null, which the
        /// derived properties guard against.
        /// </summary>
        public IWMCommandHeader Header { get; private set; }
        public string Data { get; protected set; }

        public DateTime StartTime { get; protected set; }
        public DateTime EndTime { get; protected set; }

        /// <summary>
        /// パラメータヘッダに格納されたユニークIDを取り出します。
        /// </summary>
        public string UniqueID
        {
            get
            {
                if (Header == null) return null;
                return Header.UniqueId;
            }
        }

        /// <summary>
        /// パラメータヘッダに格納されたコマンド種別から、
        /// このパラメータがリクエストであるかを判定します。
        /// </summary>
        public bool IsRequest
        {
            get
            {
                if (Header == null) return false;
                // With a header, at most one of the three flags is true; a command type outside
                // those three makes all false.
                return Header.CommandType == WMCommandType.Request;
            }
        }

        /// <summary>
        /// パラメータヘッダに格納されたコマンド種別から、
        /// このパラメータがレスポンスであるかを判定します。
        /// </summary>
        public bool IsResponse
        {
            get
            {
                if (Header == null) return false;
                return Header.CommandType == WMCommandType.Response;
            }
        }

        /// <summary>
        /// パラメータヘッダに格納されたコマンド種別から、
        /// このパラメータが通知であるかを判定します。
        /// </summary>
        public bool IsNotify
        {
            get
            {
                if (Header == null) return false;
                return Header.CommandType == WMCommandType.Notify;
            }
        }

        /// <summary>
        /// ウィンドウハンドルを取得または設定します。
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public WMCommandEventArgs() : base()
        {
            // Headerクラスのインスタンス生成。
            Header = new Headers.WMCommandHeaderVer1();
            Data = string.Empty;
 
            // 処理開始時間、OnCommand 終了時間
            // デフォルトではシステム時間
            StartTime = DateTime.Now;
            // DateTime.Now is read twice, so EndTime can be slightly later than StartTime rather
            // than equal.
            EndTime = DateTime.Now;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="header">ヘッダ情報オブジェクト</param>
        /// <param name="data">データ文字列</param>
        public WMCommandEventArgs(IWMCommandHeader header, string data)
            : base()
        {
            Header = header;
            Data = data;
            
            // 処理開始時間、OnCommand 終了時間
            // デフォルトでは最小値
            StartTime = DateTime.MinValue;
            // Unset times show as MinValue here, not the clock reading the parameterless
            // constructor uses.
            EndTime = DateTime.MinValue;
        }

        public WMCommandEventArgs(IWMCommandHeader header, string data, DateTime startTime, DateTime endTime)
            : base()
        {
            Header = header;
            Data = data;

            // 処理開始時間、OnCommand 終了時間
            StartTime = startTime;
            // The times are stored as given, with no check that endTime follows startTime.
            EndTime = endTime;
        }

    }
}
