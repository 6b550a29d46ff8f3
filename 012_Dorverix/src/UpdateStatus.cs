using System;

namespace Dorverix
{
    /// <summary>
    /// 업데이트 진행 상태. 상위 바이트(0xFF00)는 단계, 하위 바이트(0x00FF)는 그 단계의 진행 정도이며
    /// 두 값을 OR 하여 사용한다.
    /// </summary>
    [Flags]
    internal enum UpdateStatus
    {
        Process_Begin = 0x0001,
        Process_Progressing = 0x0002,
        Process_Complete = 0x0004,

        Update = 0x0100,
        FileDownload = 0x0200,
        FileChecksumVerify = 0x0400,
        ZipExtract = 0x0800,
        Backup = 0x1000,
        FilePatch = 0x2000,
    }
}
