/*
 * Hosts a control view that fills the whole window and acts as its outer frame. The constructor
 * subscribes to the view's four events and re-raises each one from this form, so callers subscribe
 * to the form rather than to the view. SetDisplayInfos hands the display list to the view. Closing
 * the form first clears all outside subscribers, so anything the view raises after that reaches no
 * one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CafeRemote.Core.Data;
using CafeRemote.Client.Enums;
using CafeRemote.Core;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Controller
{
    internal partial class FrmController : Form
    {
        public event EventHandler<Controller_ControlView.ScreenModeChangedEventArgs> ScreenModeChanged;
        public event EventHandler<Controller_ControlView.DispQualityModeChangedEventArgs> DispQualityModeChanged;
        public event EventHandler<Controller_ControlView.RemoteMouseControlledEventArgs> MouseControlled;
        public event EventHandler<Controller_ControlView.RemoteKeyboardControlledEventArgs> KeyboardControlled;

        public FrmController()
        {
            InitializeComponent();
            this.SuspendLayout();
            this.Icon = CafeRemote.Core.Properties.Resources.ico_Remote;
            this.ResumeLayout();

            ctrlControlView.SetOwnerForm(this);
            // Each forwarder swaps the view for this form as sender, and the null check lets the
            // view raise events safely when nobody outside is subscribed.
            ctrlControlView.DispQualityModeChanged += (snd, ev) => { if (DispQualityModeChanged != null) DispQualityModeChanged(this, ev); };
            ctrlControlView.ScreenModeChanged += (snd, ev) => { if (ScreenModeChanged != null) ScreenModeChanged(this, ev); };
            ctrlControlView.MouseControlled += (snd, ev) => { if (MouseControlled != null) MouseControlled(this, ev); };
            ctrlControlView.KeyboardControlled += (snd, ev) => { if (KeyboardControlled != null) KeyboardControlled(this, ev); };
        }

        private void Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The array goes straight to the view, with no copy or check made here.
        /// </summary>
        internal void SetDisplayInfos(DisplayInfo[] infos)
        {
            this.ctrlControlView.SetDisplayInfos(infos);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Outside subscribers are dropped before base.OnClosing raises the Closing event.
            this.ScreenModeChanged = null;
            this.DispQualityModeChanged = null;
            this.MouseControlled = null;
            this.KeyboardControlled = null;
            base.OnClosing(e);
        }
    }
}
