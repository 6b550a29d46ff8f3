using System.IO;
using Dorverix.MiriTia.ZipUtil.Core;

namespace Dorverix.MiriTia.ZipUtil.Zip
{
    /// <summary>
    /// SharpZipLib 의 FastZip 이벤트에 진행도 처리기(Core.ProgressHandler)를 단다.
    /// </summary>
    internal class FastZipEvents : ICSharpCode.SharpZipLib.Zip.FastZipEvents
    {
        public new ProgressHandler Progress;

        public FastZipEvents()
        {
            base.Progress = (sender, e) =>
            {
                if (Progress != null)
                    Progress(sender, new ProgressEventArgs(e.Name, e.Processed, e.Target));
            };
        }
    }

    /// <summary>
    /// SharpZipLib 의 FastZip. 폴더 필터(Core.FileSystemScanner)를 받는 압축 메서드를 더한다.
    /// </summary>
    internal class FastZip : ICSharpCode.SharpZipLib.Zip.FastZip
    {
        public FastZip(FastZipEvents events) : base(events)
        {
        }

        public void CreateZip(string zipFileName, string sourceDirectory, bool recurse, FileSystemScanner scanner)
        {
            CreateZip(File.Create(zipFileName), sourceDirectory, recurse, new ICSharpCode.SharpZipLib.Core.NameFilter(null), scanner, false);
        }
    }
}
