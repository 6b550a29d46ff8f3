/*
 * Supplies the shared scaffolding for messenger commands: a helper that runs a delegate after a
 * short delay, a nested handler base that dispatches received commands either synchronously or
 * asynchronously, short JSON key names, typed readers for incoming JSON fields, and a factory for
 * version-6 command headers. Every header built here copies the static SessionId and the current
 * user's ID from MyInfo at creation time, so the session value must be assigned before commands
 * are created for it to be sent.
 */
using System;
using System.Threading;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using static Dorverix.CafeMessenger.LogUtil;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Commands
{
	public abstract class CafeCommandBase : CommandBase
	{
		#region nested
		/// <summary>
		/// Carries a delegate and its argument array so the call can be made later, for example
		/// from another thread, with Start as the entry point.
		/// </summary>
		protected class RaiseEvent
		{
			public object[] Args;
			public Delegate Delegate;
			
			/// <summary>
			/// Waits 100 ms, then invokes Delegate with Args. Any exception the target throws is
			/// logged and swallowed, so a failing handler never propagates out of Start.
			/// </summary>
			public void Start()
			{
				Thread.Sleep(100);
				DLog.DEBUG("[CafeCommandBase.Start] DynamicInvoke Fail! Method:{0}", Delegate.Method.ToString());
				
				try
				{
					Delegate.DynamicInvoke(Args);
				}
				catch (Exception e)
				{
					DLog.ERROR("[CafeCommandBase.Start] DynamicInvoke Fail! Method:{0}, Ex:{1}", Delegate.Method.ToString(), e.ToString());
				}
			}
		}
		#endregion

		#region nested
		protected abstract new class Base : CommandBase.Base 
        { 
			private delegate void Caller(InternalCommandEventArgs e); // for Async Call : RecieveCommand

			public Base(CommandBase manager) : base(manager) { }

			/// <summary>
			/// When the manager's AsyncReceiveCommand is true, ReceiveCommand is queued through the
			/// delegate's BeginInvoke and this method returns at once. Otherwise the handler runs
			/// on the caller's thread before this returns.
			/// </summary>
			internal void InternalReceiveCommand(InternalCommandEventArgs e)
			{
				if (base.Manager.AsyncReceiveCommand == true)
				{
					Caller c = ReceiveCommand;
					c.BeginInvoke(e, null, null);
				}
				else
				{
					ReceiveCommand(e);
				}
			}

			/// <summary>
			/// Abbreviated JSON key names used when building command payloads. Several match the
			/// literal keys read in JsonValue, such as "lID" and "uID".
			/// </summary>
			protected class Field
			{
				public const string LoginID = "lID";
				public const string UserID = "uID";
				public const string Password = "pwd";
				public const string NickName = "nickNM";
				public const string Version = "ver";
				public const string Status = "sta";
				public const string Depth = "dpt";
				public const string Search = "sch";
				public const string Message = "msg";
				public const string MessageId = "msgID";
				public const string MessageType = "msgType";
				public const string MessageClass = "msgCls";
				public const string ReadMode = "readMode";
				public const string CallType = "callType";
				public const string DeleteType = "delType";
				public const string Parent = "parent";
				public const string LinkURL = "lnk";
				public const string LoginType = "logTp";
				// ₩₩₩₩₩₩₩₩ 기본 필드 끝 ₩₩₩₩₩₩₩₩
			}

			/// <summary>
			/// Static readers that turn raw JSON members into typed values. Most string readers
			/// hand the member to JsonUtil, while a few apply their own defaults below.
			/// </summary>
			protected internal class JsonValue
			{
				public static GroupType GroupType(JsonObjectCollection json)
				{
					return (GroupType)Convert.ToByte(json["gTY"].GetValue());
				}

				public static int GroupId(JsonObjectCollection json)
				{
					// Passes -1 as the fallback value to JsonUtil.
					return JsonUtil.GetInt32Value(json["gID"], -1);
				}

				public static string GroupName(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["gNM"]);
				}

				public static int ParentId(JsonObjectCollection json)
				{
					return JsonUtil.GetInt32Value(json["pID"]);
				}

				public static ActionType ActionType(JsonObjectCollection json)
				{
					// An absent "aTY" member yields UnKnown instead of being converted.
					if (json["aTY"] == null) return Data.ActionType.UnKnown;
					return (ActionType) Convert.ToByte(json["aTY"].GetValue());
				}

				public static string UserId(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["uID"]);
				}

				public static string LoginId(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["lID"]);
				}

				public static string RefUserId(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["ruID"]);
				}

				public static string UserName(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["uNM"]);
				}
				
				public static string CorperateName(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["cNM"]);
				}
				
				public static string Department(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["dept"]);
				}

				public static string Position(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["poz"]);
				}
				
				public static string Business(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["biz"]);
				}

				public static string Telephone1(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["tel1"]);
				}

				public static string Telephone2(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["tel2"]);
				}

				public static string MobileNo(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["mob1"]);
				}
				
				public static string Email1(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["eml1"]);
				}
				
				public static string Email2(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["eml2"]);
				}
				
				public static string Memo(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["memo"]);
				}
				
				public static string Picture(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["pic"]);
				}

				public static bool IsActive(JsonObjectCollection json)
				{
					// A missing "act" member is treated as 0d and so reads as false. A present
					// value counts only if it is a double, so 1.0 gives true, 0.0 gives false, and
					// a string or bool value gives false.
					object obj = json["act"] != null ? json["act"].GetValue() : 0d;
					return obj is double ? Convert.ToBoolean(obj) : false;
				}

				public static string CallID(JsonObjectCollection json)
				{
					return JsonUtil.GetStringValue(json["cId"]);
				}

				public static PhoneStatusType PhoneStatus(JsonObjectCollection json)
				{
					// Passes UnREGISTERED as the fallback to JsonUtil. The short result is then
					// narrowed to byte, so a value of 300 becomes 44 before the enum cast.
					PhoneStatusType status = (PhoneStatusType)(byte)JsonUtil.GetInt16Value(json["telSta"], (short)PhoneStatusType.UnREGISTERED);
					return status;
				}
			}

            /// <summary>
            /// Always produces a version-6 header.
            /// </summary>
            protected internal static ICommandHeader CreateHeader(CommandType cmdType, uint cmdCode, CommandDataType cmdDataType)
            {
                return CreateHeaderVer6(cmdType, cmdCode, cmdDataType);
            }

            protected internal static ICommandHeader CreateHeaderVer6(CommandType cmdType, uint cmdCode, CommandDataType cmdDataType)
            {
                // UniqueId comes fresh from GetUniqueID on each call. ResponseCode and Locale are
                // fixed values.
                return new CommandHeaderVer6()
                {
                    CommandType = cmdType,
                    CommandCode = cmdCode,
                    CommandDataType = cmdDataType,
                    UniqueId = CommandHeaderVer6.GetUniqueID(),
                    ResponseCode = "0000",
                    Locale = "ko_kr",
                    OwnerId = MyInfo.Instance.ID,
                    SessionId = CafeCommandBase.SessionId,
                };
            }
        }
		#endregion

        /// <summary>
        /// Static, so a single value is shared by all command types. It stays null until assigned,
        /// and headers created before that carry a null SessionId.
        /// </summary>
        protected static string SessionId { get; set; }
	}
}
