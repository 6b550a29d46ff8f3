using System;
using System.Collections;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// The in-controls of an owner control. Adding one makes the owner its parent. The collection
    /// passes the controls' events on with the control as sender, and raises Notification when one
    /// of them needs repainting.
    /// </summary>
    public class SkinInCollection : CollectionBase, IDisposable
    {
        private readonly System.Windows.Forms.Control _owner;

        public event EventHandler ControlAdded;
        public event EventHandler ControlRemoved;
        public event EventHandler Notification;
        public event EventHandler ControlEnter;
        public event EventHandler ControlLeave;
        public event EventHandler ControlEnableChanged;
        public event EventHandler ControlVisibleChanged;
        public event EventHandler ControlMove;

        public SkinInCollection(System.Windows.Forms.Control owner)
        {
            _owner = owner;
        }

        public SkinInControl this[int index] => (SkinInControl)List[index];

        public int Add(SkinInControl control)
        {
            return List.Add(control);
        }

        public void Remove(SkinInControl control)
        {
            List.Remove(control);
        }

        public bool Contains(SkinInControl control)
        {
            return List.Contains(control);
        }

        public int IndexOf(SkinInControl control)
        {
            return List.IndexOf(control);
        }

        public int GetVisibleCount()
        {
            int count = 0;
            foreach (SkinInControl control in InnerList)
            {
                if (control.Visible) count++;
            }
            return count;
        }

        protected override void OnValidate(object value)
        {
            if (!(value is SkinInControl)) throw new ArgumentException("SkinInControl expected", nameof(value));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            SkinInControl control = (SkinInControl)value;
            control.Parent = _owner;
            control.Enter += ControlEnterForward;
            control.Leave += ControlLeaveForward;
            control.Move += ControlMoveForward;
            control.EnabledChanged += ControlEnableChangedForward;
            control.VisibleChanged += ControlVisibleChangedForward;
            control.Invalidated += NotificationForward;
            ControlAdded?.Invoke(control, EventArgs.Empty);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Detach((SkinInControl)value);
            ControlRemoved?.Invoke(value, EventArgs.Empty);
        }

        protected override void OnClear()
        {
            foreach (SkinInControl control in InnerList) Detach(control);
        }

        protected override void OnClearComplete()
        {
            ControlRemoved?.Invoke(this, EventArgs.Empty);
        }

        private void Detach(SkinInControl control)
        {
            control.Enter -= ControlEnterForward;
            control.Leave -= ControlLeaveForward;
            control.Move -= ControlMoveForward;
            control.EnabledChanged -= ControlEnableChangedForward;
            control.VisibleChanged -= ControlVisibleChangedForward;
            control.Invalidated -= NotificationForward;
            control.Parent = null;
        }

        private void ControlEnterForward(object sender, EventArgs e) => ControlEnter?.Invoke(sender, e);
        private void ControlLeaveForward(object sender, EventArgs e) => ControlLeave?.Invoke(sender, e);
        private void ControlMoveForward(object sender, EventArgs e) => ControlMove?.Invoke(sender, e);
        private void ControlEnableChangedForward(object sender, EventArgs e) => ControlEnableChanged?.Invoke(sender, e);
        private void ControlVisibleChangedForward(object sender, EventArgs e) => ControlVisibleChanged?.Invoke(sender, e);
        private void NotificationForward(object sender, EventArgs e) => Notification?.Invoke(sender, e);

        /// <summary>
        /// Disposes every control and empties the collection.
        /// </summary>
        public void Dispose()
        {
            SkinInControl[] controls = new SkinInControl[InnerList.Count];
            InnerList.CopyTo(controls);
            Clear();
            foreach (SkinInControl control in controls) control.Dispose();
        }
    }
}
