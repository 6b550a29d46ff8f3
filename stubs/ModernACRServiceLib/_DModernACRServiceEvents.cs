// Stand-in for the recorder control's interop assembly (Interop.ModernACRServiceLib, made by tlbimp
// from the call-recording ActiveX control): the control's source (event) interface, which part 001's
// event sink implements. On Windows the interop assembly of the installed control takes its place.
using System.Runtime.InteropServices;

namespace ModernACRServiceLib
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DModernACRServiceEvents
    {
        void RecordStartEvent(int resultCode, string recordFilename, string userData);
    }
}
