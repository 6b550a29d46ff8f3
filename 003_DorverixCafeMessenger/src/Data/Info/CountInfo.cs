/*
 * Keeps named counters in a dictionary whose keys are lower-cased on every add and lookup. Every
 * read and write locks the dictionary itself. AddCount writes under that lock and then raises
 * CountChanged after releasing it. Because keys are stored lower-cased, ManagedItems returns names
 * such as "missedcall" rather than the CountKeys spelling.
 */
using System;
using System.Collections.Generic;
using Dorverix.Net.Json;


namespace Dorverix.CafeMessenger.Data.Info
{
    public class CountInfo
    {
        /// <summary>
        /// The mixed-case constants still match, because every method lower-cases the name before
        /// using it.
        /// </summary>
        public struct CountKeys
        {
            public const String MISSED_CALL = "missedCall";
            public const String MISSED_MESSAGE = "missedMessage";
            public const String MISSED_NOTICE = "missedNotice";
            public const String SENDED_SMS = "sendedSMS";
        }

        private Dictionary<String, Int32> _lstCount = new Dictionary<String, Int32>();

        public event EventHandler<CountChangeEventArgs> CountChanged;

        /// <summary>
        /// Copies the keys into a new array under the lock, so callers can go through it without
        /// holding the lock.
        /// </summary>
        public String[] ManagedItems
        {
            get
            {
                lock (_lstCount)
                {
                    Dictionary<String, Int32>.KeyCollection kc = _lstCount.Keys;
                    String[] arr = new String[kc.Count];
                    kc.CopyTo(arr, 0);

                    return arr;
                }
            }
        }

        public bool ContainsKey(string name)
        {
            // A null name is passed on to the dictionary lookup unchanged.
            if (name != null)
                name = name.ToLower();
            lock (_lstCount)
            {
                return _lstCount.ContainsKey(name);
            }
        }

        public Int32 GetCount(String name)
        {
            // Unlike ContainsKey, this calls ToLower directly, so name must not be null.
            name = name.ToLower();
            lock (_lstCount)
            {
                if (_lstCount.ContainsKey(name))
                    return _lstCount[name];
            }
       
            // An unknown name reports 0, the same as a counter stored as 0.
            return 0;
        }

        /// <summary>
        /// Inserts or overwrites the value and raises CountChanged every time, even when the value
        /// is unchanged. The value is written under the lock that ContainsKey and GetCount use.
        /// </summary>
        public bool AddCount(String name, Int32 count)
        {
            name = name.ToLower();

            lock (_lstCount)
            {
                if (_lstCount.ContainsKey(name))
                {
                    if (_lstCount[name] != count)
                        _lstCount[name] = count;
                }
                else
                    _lstCount.Add(name, count);
            }

            // The handler runs after the lock is released, and gets the lower-cased name and the
            // new count.
            if (CountChanged != null)
                CountChanged(this, new CountChangeEventArgs(name, count));
            return true;
        }

        public void Clear()
        {
            // Clear raises no CountChanged.
            lock (_lstCount)
            {
                _lstCount.Clear();
            }
        }

        #region SetInfo
        internal void SetData(object data)
        {
            JsonObjectCollection dataSet = data as JsonObjectCollection;
            if (null == dataSet)
            {
                LogUtil.DLog.ERROR("[MyInfo.ConfigInfo.SetData] Config Info Json Is Null");
            }
        }
        #endregion
    }
}
