/*
 * Direction bits Upload (0x10000) and Download (0x2000) combine with state bits, e.g. Download |
 * Completed = 0x2001.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 파일 상태
    /// </summary>
    [Flags]
    public enum FileNotifyCode
    {
        Upload = 0x10000,
        Download = 0x2000,
        Completed = 0x01,
        Pause = 0x02,
        Cancel = 0x04
    }
}
