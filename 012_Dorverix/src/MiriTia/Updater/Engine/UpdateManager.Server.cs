using System.IO;

namespace Dorverix.MiriTia.Updater.Engine
{
    internal partial class UpdateManager
    {
        /// <summary>
        /// 업데이트 서버가 URL이 아니라 (공유) 폴더일 때, 업데이트 파일이 있는 폴더를 돌려준다.
        /// </summary>
        private string GetServerPath(string updFilePath)
        {
            string serverPath = Path.GetDirectoryName(updFilePath);
            LogWriter.Info("UpdateManager.GetServerPath Update Server Path: {0}", serverPath);
            return serverPath;
        }
    }
}
