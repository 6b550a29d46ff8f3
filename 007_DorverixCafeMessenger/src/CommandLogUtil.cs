/*
 * Forwards network client and command events to an optional log window, which is loaded by
 * reflection from CafeMessenger.DevTools.dll in the StartupPath folder. The nested LogConsole
 * binds its static handlers to events found by name, so client and command types are not
 * referenced at compile time. Each handler reads properties such as Name, Message, Header or Error
 * by reflection. It then passes text or the raw event object to the window's methods through
 * BeginInvoke, which marshals onto the window's thread once its handle exists. Until Load finds
 * the DLL and sets HasLib, every handler returns at once.
 */
using System;
using Cafe.Lib.Logger;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Dorverix.CafeMessenger
{
    //.//CommandLogUtil 는 메신저 클라이언트 및 커맨드에 연결되어 각종 관련 로그를 출력해준다.
    //연결할 별도의 모듈이 존재하지 않으면 무시한다.
    public class CommandLogUtil
    {
        /// <summary>
        /// Folder in which LogConsole.Load looks for the log window DLL; it must be set before Load
        /// runs.
        /// </summary>
        private static string m_StartUpPath;
        public static string StartupPath
        {
            get { return m_StartUpPath; }
            set { m_StartUpPath = value; }
        }

        /// <summary>
        /// Holds the loaded window instance and cached MethodInfo handles. All members are static,
        /// so one window serves the whole process.
        /// </summary>
        class LogConsole
        {
            private const string DllName = "CafeMessenger.DevTools.dll";

            /// <summary>
            /// Instance of frmLogOutput created from the DLL; BeginInvoke treats it as a WinForms
            /// Control.
            /// </summary>
            static object objLog;
            static MethodInfo miLogShow;
            static MethodInfo miAddStatusLog;
            static MethodInfo miAddEventLog;
            static MethodInfo miAddTransmitElapsedTime;
            static MethodInfo miAddSendCommandLog;
            static MethodInfo miAddReceiveCommandLog;
            static MethodInfo miBeginInvoke;

            /// <summary>
            /// Set only by Load, and true when the DLL file exists. Every logging method returns
            /// early while it is false.
            /// </summary>
            static bool m_HasLib;
            public static bool HasLib
            {
                get { return m_HasLib; }
                private set { m_HasLib = value; }
            }

            /// <summary>
            /// Runs method through the window's BeginInvoke when its handle exists, otherwise
            /// synchronously on the calling thread. Failures go to the console and are not
            /// rethrown, so a logging problem does not propagate to the caller.
            /// </summary>
            private static void BeginInvoke( Delegate method, params object[] args)
            {
                if (HasLib == false)
                    return;
                    
                if (null == miBeginInvoke)
                    return;
                try
                {
                    if (((Control)objLog).IsHandleCreated)
                        miBeginInvoke.Invoke(objLog, new object[] { method, args });
                    else
                        method.DynamicInvoke(args);

                }
                catch (Exception ex)
                {
                    Console.WriteLine("[LogUtil_LogConsole.BeginInvoke] " + ex);
                }
            }

            /// <summary>
            /// When the DLL is absent, HasLib stays false and nothing is loaded. Methods are looked
            /// up by name; one that is not found leaves its handle null, and the matching wrapper
            /// then does nothing.
            /// </summary>
            internal static void Load()
            {
                string path;
                path = string.Format("{0}//{1}", CommandLogUtil.StartupPath, DllName);

                HasLib = File.Exists(path);
                if (HasLib == false)
                    return;

                Assembly asm = Assembly.LoadFile(path);
                objLog = asm.CreateInstance("Dorverix.CafeMessenger.frmLogOutput");
                Type type = asm.GetType("Dorverix.CafeMessenger.frmLogOutput");
                miLogShow = type.GetMethod("Show", Type.EmptyTypes);
                miAddStatusLog = type.GetMethod("AddStatusLog", new Type[] { typeof(string) });
                miAddEventLog = type.GetMethod("AddEventLog", new Type[] { typeof(string) });
                miAddTransmitElapsedTime = type.GetMethod("AddTransmitElapsedTime");
                miAddSendCommandLog = type.GetMethod("AddSendCommandLog");
                miAddReceiveCommandLog = type.GetMethod("AddReceiveCommandLog");

                // This is the overload taking a delegate and an argument array, which is the one
                // BeginInvoke calls.
                miBeginInvoke = type.GetMethod("BeginInvoke", new Type[] { typeof(Delegate), typeof(object[]) });
            }

            /// <summary>
            /// 클라이언트 인스턴스에 이벤트 핸들러를 추가한다.
            /// </summary>
            /// <param name="client"></param>
            public static void NetworkClientEventHandlerAdd(object client)
            {
                if (client == null)
                    return;

                Type type = client.GetType();
                EventInfo ei = null;
                ei = type.GetEvent("Connected");
                ei.AddEventHandler(client, new EventHandler(Connected));

                ei = type.GetEvent("Disconnected");
                ei.AddEventHandler(client, new EventHandler(Disconnected));


                Type ty = typeof(LogConsole);

                MethodInfo mi = null;

                mi = ty.GetMethod("ConnectFailure");
                ei = type.GetEvent("ConnectFailure");
                var d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.AddEventHandler(client, d);

                mi = ty.GetMethod("CommandSended");
                ei = type.GetEvent("CommandSended");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.AddEventHandler(client, d);

                mi = ty.GetMethod("CommandReceived");
                ei = type.GetEvent("CommandReceived");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.AddEventHandler(client, d);

                mi = ty.GetMethod("CommandSendFailure");
                ei = type.GetEvent("CommandSendFailure");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.AddEventHandler(client, d);
            }

            /// <summary>
            /// 클라이언트 인스턴스의 Event Handler를 제거한다.
            /// </summary>
            /// <param name="client"></param>
            public static void NetworkClientEventHandlerRemove(object client)
            {
                Type type = client.GetType();
                EventInfo ei = null;
                ei = type.GetEvent("Connected");
                ei.RemoveEventHandler(client, new EventHandler(Connected));

                ei = type.GetEvent("Disconnected");
                ei.RemoveEventHandler(client, new EventHandler(Disconnected));

                Type ty = typeof(LogConsole);

                MethodInfo mi = null;

                mi = ty.GetMethod("ConnectFailure");
                ei = type.GetEvent("ConnectFailure");
                var d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.RemoveEventHandler(client, d);

                mi = ty.GetMethod("CommandSended");
                ei = type.GetEvent("CommandSended");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.RemoveEventHandler(client, d);

                mi = ty.GetMethod("CommandReceived");
                ei = type.GetEvent("CommandReceived");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.RemoveEventHandler(client, d);

                mi = ty.GetMethod("CommandSendFailure");
                ei = type.GetEvent("CommandSendFailure");
                d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.RemoveEventHandler(client, d);

            }

            /// <summary>
            /// 제출된 커맨드에 이벤트 핸들러를 추가한다.
            /// </summary>
            /// <param name="command"></param>
            public static void CommandEventHandlerAdd(object command)
            {
                Type type = command.GetType();
                EventInfo ei = type.GetEvent("CommandReceivedInfo");

                Type ty = typeof(LogConsole);

                MethodInfo mi = null;

                mi = ty.GetMethod("CommandReceivedInfo");
                ei = type.GetEvent("CommandReceivedInfo");
                var d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.AddEventHandler(command, d);
            }

            /// <summary>
            /// 제출된 커맨드의 이벤트 핸들러를 제거한다.
            /// </summary>
            /// <param name="command"></param>
            public static void CommandEventHandlerRemove(object command)
            {
                Type type = command.GetType();
                EventInfo ei = type.GetEvent("CommandReceivedInfo");

                Type ty = typeof(LogConsole);

                MethodInfo mi = null;
                
                mi = ty.GetMethod("CommandReceivedInfo");
                ei = type.GetEvent("CommandReceivedInfo");
                var d = Delegate.CreateDelegate(ei.EventHandlerType, null, mi, true);
                ei.RemoveEventHandler(command, d);
            }


            /// <summary>
            /// Logs a status line with the client's Name property, read by reflection. A sender
            /// without a Name property logs nothing.
            /// </summary>
            private static void Connected(object sender, EventArgs e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    Type type = sender.GetType();
                    PropertyInfo pi = type.GetProperty("Name");
                    if (pi != null)
                    {
                        string sName = (string)pi.GetValue(sender, null);
                        AddStatusLog(string.Format("연결 성공 [{0}]", sName));
                    }
                }));
            }

            private static void Disconnected(object sender, EventArgs e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    Type type = sender.GetType();
                    PropertyInfo pi = type.GetProperty("Name");

                    if (pi != null)
                    {
                        string sName = (string)pi.GetValue(sender, null);
                        AddStatusLog(string.Format("연결 해제 [{0}]", sName));
                    }
                }));
            }

            /// <summary>
            /// Name comes from the sender and Message from the event object. A missing Message
            /// gives empty text, while a sender without Name logs nothing.
            /// </summary>
            public static void ConnectFailure(object sender, object e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    Type type = sender.GetType();

                    PropertyInfo pi = type.GetProperty("Name");
                    if (pi != null)
                    {
                        string name = (string)pi.GetValue(sender, null);

                        type = e.GetType();
                        pi = type.GetProperty("Message");

                        string msg = (pi != null) ? (string)pi.GetValue(e, null) : string.Empty;
                        AddStatusLog(string.Format("연결 실패 [{0}]: {1}", name, msg));
                    }
                }));
            }

            /// <summary>
            /// The raw event object is passed unchanged to the window's AddSendCommandLog.
            /// </summary>
            public static void CommandSended(object sender, object e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    AddSendCommandLog(e);
                }));
            }

            public static void CommandReceived(object sender, object e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    AddReceiveCommandLog(e);
                }));

            }

            /// <summary>
            /// Builds "[ERR] &lt;header&gt; Error: &lt;message&gt;" from the event's Header and
            /// from the Message of its Error object. For example, Header "LOGIN" and Error.Message
            /// "timeout" give "[ERR] LOGIN Error: timeout". Missing properties or null values yield
            /// empty strings, and a throwing Header getter puts that exception's message in the
            /// header slot.
            /// </summary>
            public static void CommandSendFailure( object sender, object e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    Type type = e.GetType();
                    PropertyInfo pi = type.GetProperty("Header");
                    string Header = string.Empty;
                    try
                    {
                        object header = (pi != null) ? pi.GetValue(e, null) : null;
                        Header = (header != null) ? header.ToString() : string.Empty;
                    }
                    catch (Exception ex)
                    {
                        Header = ex.Message;
                        Console.WriteLine(ex.ToString());
                    }

                    pi = type.GetProperty("Error");
                    object error = (pi != null) ? pi.GetValue(e, null) : null;
                    pi = (error != null) ? error.GetType().GetProperty("Message") : null;
                    string Error = (pi != null) ? Convert.ToString(pi.GetValue(error, null)) : string.Empty;
                    AddStatusLog("[ERR] " + Header + " Error: " + Error);
                }));
            }

            public static void CommandReceivedInfo( object sender, object e)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    AddTransmitElapsedTime(e);
                }));
            }

            /// <summary>
            /// Shows the window through its parameterless Show method, once the DLL is loaded and
            /// that method was found.
            /// </summary>
            public static void Show()
            {
                if (HasLib == false)
                    return;

                if (null != miLogShow)
                    miLogShow.Invoke(objLog, null);
            }

            /// <summary>
            /// Calls the window directly on the current thread; the event handlers call it inside
            /// BeginInvoke. Reflection failures are logged through LogUtil.DLog instead of thrown.
            /// </summary>
            public static void AddStatusLog(string msg)
            {
                if (HasLib == false)
                    return;

                if (null != miAddStatusLog)
                {
                    try
                    {
                        miAddStatusLog.Invoke(objLog, new object[] { msg });
                    }
                    catch (Exception e)
                    {
                        LogUtil.DLog.ERROR("[CommandLogUtil.AddStatusLog] " + e.ToString());
                    }
                }
            }

            /// <summary>
            /// Unlike AddStatusLog, this queues the call through BeginInvoke itself.
            /// </summary>
            public static void AddEventLog(string msg)
            {
                if (HasLib == false)
                    return;

                BeginInvoke(new MethodInvoker(delegate
                {
                    if (null != miAddEventLog)
                        miAddEventLog.Invoke(objLog, new object[] { msg });
                }));
            }

            /// <summary>
            /// Captures e in a MethodInvoker that calls the window method, and passes it to
            /// BeginInvoke. Nothing happens when the method was not found.
            /// </summary>
            public static void AddTransmitElapsedTime(object e)
            {
                MethodInvoker invoker = null;
                if (HasLib == false)
                    return;

                if (null != miAddTransmitElapsedTime)
                {
                    if (null == invoker)
                        invoker = delegate
                        {
                            miAddTransmitElapsedTime.Invoke(objLog, new object[] { e });
                        };

                    BeginInvoke(invoker);
                }
            }

            /// <summary>
            /// Same pattern as AddTransmitElapsedTime, but targets the window's AddSendCommandLog.
            /// </summary>
            public static void AddSendCommandLog(object e)
            {
                MethodInvoker invoker = null;
                if (HasLib == false)
                    return;

                if (null != miAddSendCommandLog)
                {
                    if (null == invoker)
                        invoker = delegate
                        {
                            miAddSendCommandLog.Invoke(objLog, new object[] { e });
                        };

                    BeginInvoke(invoker);
                }
            }

            /// <summary>
            /// Same pattern as AddTransmitElapsedTime, but targets the window's
            /// AddReceiveCommandLog.
            /// </summary>
            public static void AddReceiveCommandLog(object e)
            {
                MethodInvoker invoker = null;
                if (HasLib == false)
                    return;

                if (null != miAddReceiveCommandLog)
                {
                    if (null == invoker)
                        invoker = delegate
                        {
                            miAddReceiveCommandLog.Invoke(objLog, new object[] { e });
                        };

                    BeginInvoke(invoker);
                }
            }
        }

        //.//LogUtil 을 사용하여 메신저 클라이언트, 커맨드와 콘솔을 각각 바인딩하여 로그를 받는다
        //.//연결할 별도의 모듈이 없으면 무시한다.
        public static void LogConsoleInit()
        {
        }

        public static void Show()
        {
        }

        /// <summary>
        /// Forwards directly to LogConsole, which attaches the handlers whether or not the DLL was
        /// loaded.
        /// </summary>
        public static void NetworkClientEventHandlerAdd(object client)
        {
            LogConsole.NetworkClientEventHandlerAdd(client);
        }

        public static void NetworkClientEventHandlerRemove(object client)
        {
            LogConsole.NetworkClientEventHandlerRemove(client);
        }

        public static void CommandEventHandlerAdd(object command)
        {
            LogConsole.CommandEventHandlerAdd(command);
        }

        public static void CommandEventHandlerRemove(object command)
        {
            LogConsole.CommandEventHandlerRemove(command);
        }


    }

}
