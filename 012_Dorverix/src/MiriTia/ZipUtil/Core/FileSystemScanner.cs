using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dorverix.MiriTia.ZipUtil.Core
{
    /// <summary>
    /// 압축 진행도 이벤트 처리기
    /// </summary>
    internal delegate void ProgressHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// 압축 진행도: 처리 중인 파일(Name), 처리한 바이트(Processed), 전체 바이트(Target)
    /// </summary>
    internal class ProgressEventArgs : ICSharpCode.SharpZipLib.Core.ProgressEventArgs
    {
        public ProgressEventArgs(string name, long processed, long target) : base(name, processed, target)
        {
        }
    }

    /// <summary>
    /// 압축할 때 건너뛸 폴더 이름들. 이름이 같은 폴더는 그 하위까지 압축하지 않는다.
    /// </summary>
    internal class FileSystemScanner : ICSharpCode.SharpZipLib.Core.IScanFilter
    {
        private readonly List<string> _excludedDirectories = new List<string>();

        public void AddDirectoryFilter(string directoryName)
        {
            _excludedDirectories.Add(directoryName);
        }

        public bool IsMatch(string name)
        {
            return !_excludedDirectories.Contains(Path.GetFileName(name), StringComparer.OrdinalIgnoreCase);
        }
    }
}
