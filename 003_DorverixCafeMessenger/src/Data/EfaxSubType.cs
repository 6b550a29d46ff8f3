/*
 * Fax result sub-types sit on single bits 1, 2, 4 and 8, and the remaining names alias Notify,
 * Success or Failure.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Sub type
    /// </summary>
    public enum EFaxSubType
    {
        Success = 1,
        Failure = 2,
        Cancel = 0x4,//취소
        Notify = 0x8,//알림
        Recevied = Notify,
        EFaxRecvNoti = Recevied,
        EFaxSendSuccessNoti = Success,
        SendNotClass = Failure,
    }
}
