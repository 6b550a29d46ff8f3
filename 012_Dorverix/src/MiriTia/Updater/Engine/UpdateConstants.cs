using System;
using System.Windows.Forms;
using Dorverix.MiriTia.Updater.Properties;

namespace Dorverix.MiriTia.Updater.Engine
{
    /// <summary>
    /// 업데이트 파일 이름과 임시 폴더. 임시 폴더는 업데이트 프로그램 폴더 아래에 있다
    /// (메신저는 다음 실행 때 AutoUpdate\.dnTemp 를 지운다).
    /// </summary>
    internal static class UpdateConstants
    {
        /// <summary>
        /// 업데이트 서버에서 받을 압축 파일 이름
        /// </summary>
        public static string GetUpdCompFileName(string version)
        {
            return String.Format("CafeMessenger_{0}.zip", version);
        }

        /// <summary>
        /// 현재 설치본을 백업할 압축 파일 이름
        /// </summary>
        public static string GetBakupCompFileName(string version)
        {
            return String.Format("CafeMessenger_{0}_Backup.zip", version);
        }

        public static string DownloadTempDirectory
        {
            get { return Application.StartupPath + @"\" + Resources.DownloadTemporaryDirectoryName; }
        }

        public static string ExtractTempDirectory
        {
            get { return Application.StartupPath + @"\" + Resources.ExtractTemporaryDirectoryName; }
        }
    }
}
