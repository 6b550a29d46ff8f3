/*
 * Byte-backed enumerations naming input actions, remote participant roles, room kinds, screen
 * selection and display quality levels.
 */
namespace CafeRemote.Core.CommonEnum
{
    public enum ControlActions : byte
    {
        KeyUp = 0,
        KeyDown,
        MouseUp,
        MouseDown,
        MouseMove,
        MouseWheel
    }

    public enum RemoteClientType : byte
    {
        /// <summary>
        /// Agent starts at 1, so a zero byte matches no client type.
        /// </summary>
        Agent = 1,
        Control,
        Spectator
    }

    public enum RemoteRoomType : byte
    {
        RemoteControl,   //원격제어
        ScreenShare      //화면공유
    }

    public enum RemoteScreenMode : byte
    {
        All,
        Screen1,
        Screen2,
    }

    public enum DispQualityMode : byte
    {
        HeightQuality = 1,
        NomalQuality,
        LowQuality
    }

}
