/*
 * Watches a set of user ids, each with pending "chatting" and "phone" flags kept in a dictionary.
 * Add inserts or merges flags and starts a repeating 5-second timer. Each tick reads every listed
 * user's status from DataManager. When the user is online, or the phone is idle, it clears that
 * flag and sends an alarm action. Users with no flags left are dropped, and the timer stops once
 * the dictionary is empty.
 */
using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Manager
{
    /// <summary>
    /// 상대방 메신저 상태 모니터
    /// </summary>
    internal static class AlarmMonitor
    {
        /// <summary>
        /// Created on first Start and reused across stop and start cycles until Dispose sets it
        /// back to null.
        /// </summary>
        private static System.Timers.Timer timer;

        // 상대방 아이디 및 체크 사유들을 보관
        private static Dictionary<string, DestUser> list = new Dictionary<string, DestUser>();

        private class DestUser
        {
            public string UserId { get; set; }

            // 알림 사유에 대한 정보
            // 대화중
            public bool Chatting { get; set; }

            // 핸드폰
            public bool Phone { get; set; }
        }

        /// <summary>
        /// 알람 리스트에 아이템을 추가
        /// </summary>
        /// <param name="userId">상대방 아이디</param>
        /// <param name="chatting">대화중 체크 여부</param>
        /// <param name="phone">핸드폰 체크 여부</param>
        public static void Add(string userId, bool chatting, bool phone)
        {
            System.Threading.Monitor.Enter(list);

            // 리스트에 없는 아이디인 경우
            if (!list.ContainsKey(userId))
            {
                LogUtil.DLog.INFO(string.Format("{0} New / UserId: {1} / Chatting: {2} / Phone: {3}", "AlarmMonitor.Add", userId, chatting, phone));

                DestUser user = new DestUser()
                {
                    UserId = userId,
                    Chatting = chatting,
                    Phone = phone,
                };

                list.Add(userId, user);

                // Only a new id calls Start; the update branch relies on the timer still running,
                // since ticks stop it only when the dictionary is empty.
                Start();
            }
            else
            {
                LogUtil.DLog.INFO(string.Format("{0} Update / UserId: {1} / Chatting: {2} / Phone: {3}", "AlarmMonitor.Add", userId, chatting, phone));
                DestUser temp;
                if (list.TryGetValue(userId, out temp))
                {
                    // Flags are OR-ed, so an update can set a flag but never clear it; for
                    // example, stored Chatting true with chatting false stays true.
                    temp.Chatting |= chatting;
                    temp.Phone |= phone;
                }
            }
            System.Threading.Monitor.Exit(list);
        }

        /// <summary>
        /// 알람 리스트에서 상대방 아이디에 대한 정보를 제거
        /// </summary>
        /// <param name="userId">상대방 아이디</param>
        public static void Remove(string userId)
        {
            System.Threading.Monitor.Enter(list);

            if (list.ContainsKey(userId))
            {
                list.Remove(userId);
            }

            System.Threading.Monitor.Exit(list);
        }

        public static void Start()
        {
            if (timer == null)
            {
                // 5 * 1000 ms gives a 5-second interval; AutoReset defaults to true, so Elapsed
                // repeats until Stop.
                timer = new System.Timers.Timer(5 * 1000);
                timer.Elapsed += Elapsed;
            }

            if (timer.Enabled == false)
            {
                LogUtil.DLog.INFO("AlarmMonitor.Start");
                timer.Start();
            }
        }

        private static void Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Threading.Monitor.Enter(list);
            // Keys are copied under the lock so the loop can do status lookups and alarms without
            // holding it while Add or Remove run.
            Dictionary<string, DestUser>.KeyCollection keys = list.Keys;
            string[] keyArray = new string[keys.Count];
            keys.CopyTo(keyArray, 0);
            System.Threading.Monitor.Exit(list);

            foreach (string key in keyArray)
            {
                StatusValue value = DataManager.GetStatusValue(key);

                DestUser temp;
                lock (list)
                {
                    temp = list[key];
                }

                if (temp.Chatting && value.Status == StatusType.OnLine)
                {
                    // The flag is cleared before the alarm is sent, so each reason fires once and
                    // later ticks skip it.
                    temp.Chatting = false;
                    LogUtil.DLog.INFO(string.Format("{0} Chatting / UserId: {1}", "AlarmMonitor.Elapsed", temp.UserId));
                    CallAlarm(temp.UserId, "chatting");
                }

                if (temp.Phone && value.PhoneStatus == PhoneStatusType.Idle)
                {
                    temp.Phone = false;
                    LogUtil.DLog.INFO(string.Format("{0} Phone / UserId: {1}", "AlarmMonitor.Elapsed", temp.UserId));
                    CallAlarm(temp.UserId, "phone");
                }

                // 두 경우 모두 거짓이면 리스트에서 제거
                // 각 경우에 맞는 알림이 발생한 경우
                System.Threading.Monitor.Enter(list);
                if (temp.Chatting == false && temp.Phone == false)
                {
                    // Remove locks the same object again; Monitor is reentrant on one thread, so
                    // this does not block.
                    Remove(temp.UserId);
                }
                System.Threading.Monitor.Exit(list);
            }

            System.Threading.Monitor.Enter(list);
            if (list.Count == 0)
            {
                // A later Add of a new id restarts the timer through Start.
                timer.Stop();
                LogUtil.DLog.INFO("AlarmMonitor.Stop");
            }
            System.Threading.Monitor.Exit(list);
        }

        private static void CallAlarm(string userId, string type)
        {
            UxBarItem barItem = new UxBarItem("control", "AlarmMonitor", "alarm_monitor");

            // The user id and the reason string ("chatting" or "phone") are passed as the argument
            // array of the action.
            ActionEventArgs ae = new ActionEventArgs(null, null, barItem, new string[] { userId, type });
            ActionManager.ActionProc(null, ae);
        }
        /// <summary>
        /// The dictionary is not cleared here; a later Start creates a new timer.
        /// </summary>
        public static void Dispose()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }
    }
}
