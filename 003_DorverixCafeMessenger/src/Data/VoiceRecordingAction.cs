/*
 * Recording requests: VoiceRecOn and VoiceRecOff alias Start and Stop, and the consent answers are
 * 3 and 4.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 통화녹취 관련 요청
    /// </summary>
    public enum VoiceRecordingAction
    {
        Start = 1,
        Stop = 2,
        VoiceRecOn = Start,
        VoiceRecOff = Stop,
        VoiceRecAgree = 3,
        VoiceRecDisAgree = 4,
    }
}
