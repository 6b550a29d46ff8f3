using System;
using Dorverix;
using Xunit;

namespace CafeMessenger.Tests.Updater
{
    public class UpdateStatusTests
    {
        // UpdateManager.DetailStatus splits a status with 0xFF00 / 0x00FF and rebuilds it through
        // Enum.Parse(ToString()); the form switches on step | detail.
        [Fact]
        public void EveryStepAndDetailSplitAndRebuild()
        {
            UpdateStatus[] steps = { UpdateStatus.Update, UpdateStatus.FileDownload, UpdateStatus.FileChecksumVerify, UpdateStatus.ZipExtract, UpdateStatus.Backup, UpdateStatus.FilePatch };
            UpdateStatus[] details = { UpdateStatus.Process_Begin, UpdateStatus.Process_Progressing, UpdateStatus.Process_Complete };

            foreach (UpdateStatus step in steps)
                foreach (UpdateStatus detail in details)
                {
                    UpdateStatus status = step | detail;
                    Assert.Equal(step, (UpdateStatus)((int)status & 0xFF00));
                    Assert.Equal(detail, (UpdateStatus)((int)status & 0x00FF));
                    Assert.Equal(status, (UpdateStatus)Enum.Parse(typeof(UpdateStatus), status.ToString()));
                }
        }

        // The form starts a new progress line at 0 % and overwrites it after; WebClient reports -1
        // for an unknown length.
        [Theory]
        [InlineData(0, 200, 0)]
        [InlineData(50, 200, 25)]
        [InlineData(200, 200, 100)]
        [InlineData(300, -1, 0)]
        public void ProgressPercentage(long cur, long max, int percent)
        {
            UpdateProgressEvArgs e = new UpdateProgressEvArgs(UpdateStatus.FileDownload | UpdateStatus.Process_Progressing);
            e.SetProgressValue("CafeMessenger_6.0.1.zip", cur, max);
            Assert.Equal(percent, e.Percentage);
        }
    }
}
