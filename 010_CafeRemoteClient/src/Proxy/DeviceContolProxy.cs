/*
 * Delivers device control events in ControlSequence order. An event carrying the next expected
 * sequence is raised at once; any other event waits in a dictionary until the events before it
 * have arrived. After each raise the buffer is checked again for the following sequence.
 */
using System;
using System.Collections.Generic;

using CafeRemote.Client.Commanders.Events;


namespace CafeRemote.Client.Proxy
{
    class DeviceContolProxy
    {
        private Dictionary<long, DeviceControlEventArgs> _dicControlEv = new Dictionary<long, DeviceControlEventArgs>();
        /// <summary>
        /// Starts at -1 so the first expected sequence is 0.
        /// </summary>
        private long _lastControlSeq = -1;
        private object _seqLocker = new Object();

        
        public event EventHandler<DeviceControlEventArgs> DeviceControlEventRaised;
        

        private long NextSequnce
        {
            get
            {
                lock(_seqLocker)
                {
                    // After long.MaxValue the expected sequence wraps to 0.
                    if (_lastControlSeq == long.MaxValue)
                        return 0;

                    return _lastControlSeq + 1;
                }
            }
        }

        public void AddDeviceControlEv(DeviceControlEventArgs ev)
        {
            long nextSeq = NextSequnce;
            if (ev.ControlSequence == nextSeq)
            {
                OnDeviceControlEventRaised(ev);
            }
            else
            {
                lock(_dicControlEv)
                    _dicControlEv.Add(ev.ControlSequence, ev);
            }

            RaiseNextSeqEvent();
        }

        /// <summary>
        /// Recurses while the buffer holds the next sequence: with 1 and 2 buffered, raising 0 then
        /// releases 1, then 2.
        /// </summary>
        private void RaiseNextSeqEvent()
        {
            lock (_dicControlEv)
            {
                if (_dicControlEv.Count == 0)
                    return;

                long nextSeq = NextSequnce;

                if (_dicControlEv.ContainsKey(nextSeq))
                {
                    OnDeviceControlEventRaised(_dicControlEv[nextSeq]);

                    _dicControlEv.Remove(nextSeq);

                    RaiseNextSeqEvent();
                }
            }
        }

        void OnDeviceControlEventRaised(DeviceControlEventArgs ev)
        {
            // Recording the sequence before the handlers run moves NextSequnce forward for the
            // drain that follows.
            lock (_seqLocker)
                _lastControlSeq = ev.ControlSequence;

            if (DeviceControlEventRaised != null)
                DeviceControlEventRaised(this, ev);
        }
    }
}
