/*
 * Hosts an ActiveX control with a fixed class ID on a Windows Forms surface, forwarding method
 * calls to it and relaying one event. AxHost calls AttachInterfaces to store the hosted object as
 * ocx, then CreateSink to connect an event sink, and later DetachSink to disconnect it. Every
 * wrapper method needs ocx to be set first and throws InvalidActiveXStateException otherwise.
 * RaiseOnRecordStartEvent hands subscribers an object carrying a result code, a record file name
 * and user data.
 */
#pragma warning disable 1591

namespace AxModernACRServiceLib {
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    /// <summary>
    ///Support for ModernACRServiceLib
    ///</summary>
    [AxHost.ClsidAttribute("{de7b5dca-a4c6-422b-b706-1f1698ac3cb4}")]
    [DesignTimeVisible(true)]
    [DefaultEvent("RecordStartEvent")]
    public class AxModernACRService : AxHost {
        
        /// <summary>
        /// Stays null until AttachInterfaces succeeds, which is why every wrapper method checks it
        /// before calling through.
        /// </summary>
        private ModernACRServiceLib._DModernACRService ocx;
        private AxModernACRServiceEventMulticaster eventMulticaster;
        /// <summary>
        /// Set by CreateSink and used by DetachSink to undo the same connection-point link.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        public AxModernACRService() : 
                base("de7b5dca-a4c6-422b-b706-1f1698ac3cb4") {
            // Registers AboutBox as the control's about-box handler, so that action reaches the
            // ActiveX object through ocx.
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
        }
        
        /// <summary>
        ///ModernACRService.RecordStartEvent Event
        ///</summary>
        public event _DModernACRServiceEvents_RecordStartEventEventHandler RecordStartEvent;
        
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// Arguments pass through unchanged, and the control's string result is returned as is.
        /// </summary>
        public virtual string CallURL(string serverAddr, uint serverPort, string scriptPath, string variables) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("CallURL", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string ret = this.ocx.CallURL(serverAddr, serverPort, scriptPath, variables);
            return ret;
        }
        
        public virtual uint OpenWeb(string uRLAddress) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("OpenWeb", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint ret = this.ocx.OpenWeb(uRLAddress);
            return ret;
        }
        
        /// <summary>
        /// The uint result comes straight from the control, and this method gives it no meaning of
        /// its own.
        /// </summary>
        public virtual uint RequestRecordInfo(string serverIP, uint serverPort, string extension, string userData) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("RequestRecordInfo", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint ret = this.ocx.RequestRecordInfo(serverIP, serverPort, extension, userData);
            return ret;
        }
        
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxModernACRServiceEventMulticaster(this);
                // Links the sink to the control's _DModernACRServiceEvents connection point so
                // that the control's events reach this wrapper.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ModernACRServiceLib._DModernACRServiceEvents));
            }
            catch (System.Exception) {
            }
        }

        protected override void DetachSink() {
            try {
                // If CreateSink failed, cookie is still null here, and the resulting exception is
                // swallowed by the empty catch.
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }

        protected override void AttachInterfaces() {
            try {
                // If this cast throws, the exception is swallowed and ocx stays null, so later
                // calls raise InvalidActiveXStateException.
                this.ocx = ((ModernACRServiceLib._DModernACRService)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }


        internal void RaiseOnRecordStartEvent(object sender, _DModernACRServiceEvents_RecordStartEventEvent e) {
            // With no subscribers the event field is null, so the check skips the invocation.
            if ((this.RecordStartEvent != null)) {
                this.RecordStartEvent(sender, e);
            }
        }
    }

    public delegate void _DModernACRServiceEvents_RecordStartEventEventHandler(object sender, _DModernACRServiceEvents_RecordStartEventEvent e);

    /// <summary>
    ///Event class for ModernACRService
    ///</summary>
    public class _DModernACRServiceEvents_RecordStartEventEvent {
        
        ///<summary>
        ///resultCode Property
        ///</summary>
        public int resultCode;
        
        ///<summary>
        ///recordFilename Property
        ///</summary>
        public string recordFilename;
        
        ///<summary>
        ///userData Property
        ///</summary>
        public string userData;

        /// <summary>
        /// Copies the three event values into public fields, and subscribers read them from there.
        /// </summary>
        public _DModernACRServiceEvents_RecordStartEventEvent(int resultCode, string recordFilename, string userData) {
            this.resultCode = resultCode;
            this.recordFilename = recordFilename;
            this.userData = userData;
        }
    }
}

#pragma warning restore 1591
