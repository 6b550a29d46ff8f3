using System;

namespace Dorverix
{
    /// <summary>
    /// 업데이트 상태 변경 이벤트 인자
    /// </summary>
    internal class ChangeStatusEvArgs : EventArgs
    {
        public ChangeStatusEvArgs(UpdateStatus status)
        {
            Status = status;
        }

        public UpdateStatus Status { get; private set; }
    }

    /// <summary>
    /// 진행도 이벤트 인자. 처리 중인 항목과 백분율(0~100)을 가진다.
    /// </summary>
    internal class UpdateProgressEvArgs : ChangeStatusEvArgs
    {
        public UpdateProgressEvArgs(UpdateStatus status) : base(status)
        {
        }

        public string TargetName { get; private set; }

        public int Percentage { get; private set; }

        public void SetProgressValue(string targetName, long curValue, long maxValue)
        {
            TargetName = targetName;
            // An unknown size (0 or -1, as WebClient reports it) counts as 0 %.
            Percentage = maxValue > 0 ? (int)(Math.Min(curValue, maxValue) * 100 / maxValue) : 0;
        }
    }

    /// <summary>
    /// 업데이트 예외 이벤트 인자
    /// </summary>
    internal class UpdateExceptionEvArgs : EventArgs
    {
        public UpdateExceptionEvArgs(string message, Exception ex)
        {
            Message = message;
            Ex = ex;
        }

        public string Message { get; private set; }

        public Exception Ex { get; private set; }
    }

    /// <summary>
    /// 업데이트 일시정지(또는 재개) 이벤트 인자
    /// </summary>
    internal class UpdatePauseEvArgs : ChangeStatusEvArgs
    {
        public UpdatePauseEvArgs(UpdateStatus status, bool isPause) : base(status)
        {
            IsPause = isPause;
        }

        public bool IsPause { get; private set; }
    }
}
