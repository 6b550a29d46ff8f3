using System;

namespace CafeRemote.Core.Commands
{
    /// <summary>
    /// Group values sit in the top byte, so a code's group is its value masked with 0xFF000000;
    /// e.g. MouseControl 0x03000001 belongs to DeviceControl.
    /// </summary>
    [Flags]
    internal enum CommandGroups : uint
    { 
        /// <summary>
        /// Group values are whole numbers, not single bits: DeviceControl 0x03000000 equals Common
        /// | RemoteControl, so test groups by equality on the masked byte, not HasFlag.
        /// </summary>
        Common        = 0x01000000,
        RemoteControl = 0x02000000,
        DeviceControl = 0x03000000,
        Display       = 0x04000000
    }

    /// <summary>
    /// Command Code ≈ uint32 unsigned integer를 기준으로 함
    /// 0x01       0x00       00       0x01
    ///     그룹     그룹내순번   CMD권한   CMD번호
    ///     몇자리인지는 별도로 정의할 필요가 없었음
    /// public static for Access this values
    /// </summary>
    [Flags]
    public enum CommandCodes : uint
    {
        //Common Commands
        ConnectionCheck = (uint)CommandGroups.Common + 0x01,
        /// <summary>
        /// Numbers within a group start at 0x01 and stay below the group byte; a value of
        /// 0x01000000 or more would spill into the next group.
        /// </summary>
        AccessRequest   = (uint)CommandGroups.Common + 0x02,
        GetWatingRoomList = (uint)CommandGroups.Common + 0x03,
        DisplaySessionAccess = (uint)CommandGroups.Common + 0x04, //화면 데이터 서버를 통한 전송 요청

        //Remote
        RemoteStartReq    = (uint)CommandGroups.RemoteControl + 0x01,
        ScreenModeChange  = (uint)CommandGroups.RemoteControl + 0x02, 
        JoinScreenShare   = (uint)CommandGroups.RemoteControl + 0x03,  //새로운 Screen Share 요청


        //Control
        MouseControl    = (uint)CommandGroups.DeviceControl + 0x01,
        KeyboardControl = (uint)CommandGroups.DeviceControl + 0x02,


        //Display
        DisplaySend      = (uint)CommandGroups.Display + 0x01,
        DisplayQuality     = (uint)CommandGroups.Display + 0x02
    }


    /// <summary>
    /// Carried as a single byte, so at most 255 versions.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        Version1 = 1
    }
}
