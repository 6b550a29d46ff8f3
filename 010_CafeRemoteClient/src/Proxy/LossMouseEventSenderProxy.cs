/*
 * Thins out mouse events. Each added event replaces any pending one with the same ControlActions
 * value. On every tick, a timer (150 ms by default) raises the pending events and clears them.
 * Between ticks only the latest event per action survives, so a burst of moves becomes one event
 * per interval. The timer starts with the first added event.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Windows.Forms;

using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Client.Proxy
{
    class LossMouseEventSenderProxy
    {
        private System.Timers.Timer _evTimer = new System.Timers.Timer();
        private Dictionary<ControlActions, MouseEventWrapperArgs> _dicMouseEv = new Dictionary<ControlActions, MouseEventWrapperArgs>();
        private bool isRun;

        internal event EventHandler<MouseEventWrapperArgs> MouseMoveEventRaised;
        

        public double MouseEventInterval
        {
            get
            {
                return _evTimer.Interval;
            }
            set
            {
                _evTimer.Interval = value;
            }
        }

        internal LossMouseEventSenderProxy()
        {
            MouseEventInterval = 150;

            _evTimer.Elapsed += new ElapsedEventHandler(EventTimer_Elapsed);
        }

        internal void AddMouseEvent(MouseEventWrapperArgs ev)
        {
            // The timer is started on the first event and is not stopped here; ticks with nothing
            // pending raise nothing.
            if (!isRun)
            {
                _evTimer.Start();
                isRun = true;
            }

            lock (_dicMouseEv)
            {
                if (_dicMouseEv.ContainsKey(ev.Action))
                {
                    _dicMouseEv[ev.Action] = ev;
                }
                else
                {
                    _dicMouseEv.Add(ev.Action, ev);
                }
            }
        }

        private void EventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so handlers run there while the lock is held,
            // and AddMouseEvent blocks until they return.
            lock (_dicMouseEv)
            {
                foreach (MouseEventWrapperArgs ev in _dicMouseEv.Values)
                {
                    OnMouseEventRaised(ev);
                }

                _dicMouseEv.Clear();
            }
        }

        private void OnMouseEventRaised(MouseEventWrapperArgs ev)
        {
            if (MouseMoveEventRaised != null)
            {
                MouseMoveEventRaised(this, ev);
            }
        }

        /// <summary>
        /// Stopping and disposing the timer ends the ticks; pending events are dropped rather than
        /// raised.
        /// </summary>
        public void Close()
        {
            _evTimer.Stop();
            _evTimer.Dispose();
            if (_dicMouseEv != null)
            {
                _dicMouseEv.Clear();
            }
        }

        /// <summary>
        /// Pairs the raw MouseEventArgs with the ControlActions key used for coalescing.
        /// </summary>
        internal class MouseEventWrapperArgs : EventArgs
        {
            public ControlActions Action { get; private set; }

            public MouseEventArgs EventArgs { get; private set; }

            internal MouseEventWrapperArgs(ControlActions action, MouseEventArgs mouseEv)
            {
                Action = action;
                EventArgs = mouseEv;
            }
        }
    }
}
