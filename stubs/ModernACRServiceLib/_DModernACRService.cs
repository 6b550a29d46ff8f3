// Stand-in for the recorder control's interop assembly (Interop.ModernACRServiceLib, made by tlbimp
// from the call-recording ActiveX control). The control is a device's software and is not rebuilt:
// this holds only the members part 001 calls. On Windows the interop assembly of the installed
// control takes its place.
using System.Runtime.InteropServices;

namespace ModernACRServiceLib
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DModernACRService
    {
        uint RequestRecordInfo(string serverIP, uint serverPort, string extension, string userData);

        string CallURL(string serverAddr, uint serverPort, string scriptPath, string variables);

        uint OpenWeb(string uRLAddress);

        void AboutBox();
    }
}
