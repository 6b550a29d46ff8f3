/*
 * Relays record-start callbacks from the implemented event interface to its owning control,
 * packing the arguments into an event object the parent raises.
 */
namespace AxModernACRServiceLib {
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxModernACRServiceEventMulticaster : ModernACRServiceLib._DModernACRServiceEvents {
        
        /// <summary>
        /// Set once by the constructor and used as both raiser and sender for each relayed event.
        /// </summary>
        private AxModernACRService parent;
        public AxModernACRServiceEventMulticaster(AxModernACRService parent) {
            this.parent = parent;
        }
        
        public virtual void RecordStartEvent(int resultCode, string recordFilename, string userData) {
            _DModernACRServiceEvents_RecordStartEventEvent e = new _DModernACRServiceEvents_RecordStartEventEvent(resultCode, recordFilename, userData);
            // The parent is passed as the sender.
            this.parent.RaiseOnRecordStartEvent(parent, e);
        }
    }
}
