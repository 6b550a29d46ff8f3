namespace Dorverix.CafeMessenger.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger.Commands;
    using Dorverix.CafeMessenger.Commands.Events;
    using Dorverix.CafeMessenger.Core;
    using Dorverix.CafeMessenger.Core.Net;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.FileInfo;
    using Dorverix.CafeMessenger.Data.Info;
    using Dorverix.CafeMessenger.Properties;

    internal class PictureManager
    {
        /// <summary>
        /// Prefix written in front of every stored picture. Readers skip DorverixHeader.Length
        /// bytes, and a cached file counts as complete only when it is exactly this much longer
        /// than the server size.
        /// </summary>
        private static readonly byte[] DorverixHeader = Encoding.ASCII.GetBytes("DORVERIX.CAFE.DE.VM.AN"); //20

        /// <summary>
        /// Each list holds every owner waiting on one request. Uploads are keyed by
        /// UploadFileInfo.UniqueId, while downloads and detail-info requests are keyed by user ID.
        /// </summary>
        private static Dictionary<long, object> _dicReqPicureUpload = new Dictionary<long, object>();
        private static Dictionary<string, List<ISupportPicture>> _dicReqPicureDownload =
            new Dictionary<string, List<ISupportPicture>>();
        private static Dictionary<string, List<ISupportPicture>> _dicReqUserDetailInfo =
            new Dictionary<string, List<ISupportPicture>>();

        public const int ThumbnailWidth = 40;
        public const int ThumbnailHeight = 40;

        #region Managers & Utils

        private static ITransmitManager FileManager
        {
            get { return SystemLoader.FileManager; }
        }
        private static CafeCommand Command
        {
            get { return SystemLoader.CafeCommand; }
        }

        private static string picPath = string.Empty;
        /// <summary>
        /// Always ends with a backslash, so callers append a bare file name. The localized folder
        /// name is looked up once and then cached.
        /// </summary>
        private static string PicturePath
        {
            get
            {
                if (string.IsNullOrEmpty(picPath))
                {
                    picPath = Localizer.GetString("Sid.Path_Picture");
                }

                return CoreUtils.RootPath + picPath + "\\";
            }
        }

        public static string PhotoNonePath
        {
            get
            {
                // Written from the embedded resource the first time it is missing. A failed write
                // is only logged, and the path is still returned.
                string photoNonUcxFullPath = PicturePath + "PhotoNone.ucx";
                try
                {
                    if (!File.Exists(photoNonUcxFullPath))
                    {
                        File.WriteAllBytes(photoNonUcxFullPath, Resources.PhotoNone);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[PictureManager.PhotoNonePath] {0}", ex.Message);
                }

                return photoNonUcxFullPath;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Must run before any request, because downloads and uploads complete only through these
        /// handlers.
        /// </summary>
        public static void Initialize()
        {
            FileManager.FileDownloadCompleted += FileDownloadCompleted;
            FileManager.FileUploadCompleted += FileUploadCompleted;
        }
        /// <summary>
        /// Pending requests are cleared too, so completions that arrive later find no owners and
        /// only log a warning.
        /// </summary>
        public static void Dispose()
        {
            FileManager.FileDownloadCompleted -= FileDownloadCompleted;
            FileManager.FileUploadCompleted -= FileUploadCompleted;
            Clear();
        }
        public static void Clear()
        {
            _dicReqUserDetailInfo.Clear();
            _dicReqPicureDownload.Clear();
            _dicReqPicureUpload.Clear();
        }
        #endregion

        #region Picture File Handling

        // 아래 바이트 배열 20자 이후 부터가 실제 이미지

        private static Image ReadDorverixImage(string picName)
        {
            Bitmap result = null;
            using (FileStream fsOrigin = File.OpenRead(picName))
            {
                fsOrigin.Seek(DorverixHeader.Length, SeekOrigin.Begin);
                using (FileStream fsResult = new FileStream(picName + ".2.tmp", FileMode.CreateNew))
                {
                    byte[] buffer = new byte[65536];
                    int readCount = 0;
                    do
                    {
                        readCount = fsOrigin.Read(buffer, 0, buffer.Length);
                        fsResult.Write(buffer, 0, readCount);
                    } while (readCount != 0);
                }
            }
            if (File.Exists(picName + ".tmp"))
            {
                result = new Bitmap(picName + ".tmp");
            }
            return result;
        }

        internal static Stream DorverixImageStream(string picName)
        {
            // The caller owns the returned stream. It starts at position 0 with the header already
            // skipped.
            MemoryStream ms = new MemoryStream();
            using (FileStream fsOrigin = File.OpenRead(picName))
            {
                fsOrigin.Seek(DorverixHeader.Length, SeekOrigin.Begin);

                byte[] buffer = new byte[65536];
                int readCount = 0;
                do
                {
                    readCount = fsOrigin.Read(buffer, 0, buffer.Length);
                    ms.Write(buffer, 0, readCount);
                } while (readCount != 0);
            }

            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Prepends the header in place, without a temp file. Only names that resolve inside the
        /// picture folder are touched, and a missing file is left alone.
        /// </summary>
        internal static void WriteDorverixImage(string picName)
        {
            string picFolderPath = PicturePath;

            if (!IsInPictureFolder(picName))
            {
                LogUtil.DLog.WARN("[PictureManager.WriteDorverixImage] Invalid Picture Name! Pic:{0}", picName);
                return;
            }

            if (!Directory.Exists(picFolderPath))
            {
                Directory.CreateDirectory(picFolderPath);
            }

            // 파일이 없으면 저장하지 않음
            if (!File.Exists(picFolderPath + picName))
            {
                return;
            }

            using (FileStream fs = File.Open(picFolderPath + picName, FileMode.Open, FileAccess.ReadWrite))
            {
                // 파일 앞에 그 DORVERIX 헤더를 붙임
                fs.Seek(0, SeekOrigin.Begin);

                int headLength = DorverixHeader.Length;

                byte[] buffer = new byte[65536 + headLength];
                byte[] buffer2 = new byte[headLength];

                // -10 marks the first pass, when nothing has been carried over yet.
                int read = -10;
                int bufOffset = 0;
                int bufRemain = buffer.Length;
                long fileLength = fs.Length;
                int writeLength = 0;
                bool isBegin = true;
                // Reads run ahead of writes by the header length. Each pass reads a chunk, seeks
                // back over it and writes it shifted right, holding back its last header-length
                // bytes, which the next pass moves to the front of the buffer. For example, a
                // 1000-byte file is read in one pass: the header is written at 0, all 1000 bytes
                // follow, and the loop ends with fileLength at 0.
                do
                {
                    if (read != -10)
                    {
                        // On the first pass the data starts at 0, so the held-back tail sits at
                        // read - headLength. On later passes the data starts after the carried
                        // bytes, so the tail sits at read.
                        int offset = isBegin ? read - headLength : read;
                        Array.Clear(buffer2, 0, buffer2.Length);
                        Array.Copy(buffer, offset, buffer2, 0, headLength);

                        Array.Clear(buffer, 0, buffer.Length);
                        Array.Copy(buffer2, buffer, headLength);

                        bufOffset = headLength;
                        bufRemain = buffer.Length - headLength;
                        isBegin = false;
                    }

                    read = fs.Read(buffer, bufOffset, bufRemain);
                    if (read == 0) break;
                    // Seeking back makes the shifted chunk overwrite from where it was read. Bytes
                    // past this chunk are still unread and intact.
                    fs.Seek(-read, SeekOrigin.Current);

                    if (fs.Position == 0)
                    {
                        fs.Write(DorverixHeader, 0, headLength);
                        // If the first read filled the whole buffer, its tail is held back. A
                        // shorter read is the whole file and is written in full.
                        writeLength = read < buffer.Length ? read : read - headLength;
                    }
                    else
                    {
                        // When fewer than buffer.Length - headLength bytes remained before this
                        // read, the held-back bytes are written too. Otherwise the last
                        // header-length bytes wait for the next pass.
                        writeLength = fileLength >= buffer.Length - headLength ? read : read + headLength;
                    }

                    fileLength -= read;
                    fs.Write(buffer, 0, writeLength);

                } while (fileLength > 0);
            }
        }

        /// <summary>
        /// Returns false for an empty name, for a name that resolves to the folder itself or
        /// outside it (for example through ".."), and for a name that Path.GetFullPath rejects.
        /// </summary>
        private static bool IsInPictureFolder(string picName)
        {
            if (string.IsNullOrEmpty(picName))
            {
                return false;
            }

            try
            {
                string baseFull = Path.GetFullPath(PicturePath);
                string full = Path.GetFullPath(PicturePath + picName);
                return full.Length > baseFull.Length &&
                    full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// 사용자 상세정보 요청 완료
        /// 사진 다운로드 요청
        /// </summary>
        private static void UserDetailInfoReqCompleted(UserInfo userInfo)
        {
            if (userInfo == null)
            {
                LogUtil.DLog.WARN("[PictureManager.UserDetailInfoReqCompleted] UserDetailInfo Request Fail!!");
                return;
            }

            List<ISupportPicture> listOwners = null;
            lock (_dicReqUserDetailInfo)
            {
                // The entry is removed under the lock, so a request arriving after this point
                // waits for a new detail-info reply.
                if (_dicReqUserDetailInfo.ContainsKey(userInfo.OriginUserId))
                {
                    listOwners = _dicReqUserDetailInfo[userInfo.OriginUserId];
                    _dicReqUserDetailInfo.Remove(userInfo.OriginUserId);
                }
            }

            if (listOwners == null)
            {
                LogUtil.DLog.WARN("[PictureManager.UserDetailInfoReqCompleted] Requested Owner List Is Null! userId:{0}", userInfo.OriginUserId);
                return;
            }

            foreach (var owner in listOwners)
            {
                // Controls disposed while waiting are skipped.
                if (owner is Control && (owner as Control).IsDisposed)
                {
                    LogUtil.DLog.WARN("[PictureManager.UserDetailInfoReqCompleted] Requested Control Is Disposed! Control:{0}  userId:{1}", owner, userInfo.OriginUserId);
                    continue;
                }
                RequestPicture(owner, userInfo.OriginUserId, userInfo.PictureInfo);
            }
        }

        #endregion

        #region Picture Request

        /// <summary>
        /// 이미지를 다운로드 한다.
        /// 사용자 정보 요청 후 사진 다운로드 요청
        /// </summary>
        /// <param name="owner">이미지를 설정할 컨트롤 인스턴스</param>
        /// <param name="userId">이미지를 요청할 사용자 ID</param>
        /// <param name="userType">사용자 타입</param>
        public static void RequestPicture(ISupportPicture owner, string userId, UserType userType)
        {
            if (string.IsNullOrEmpty(userId))
            {
                return;
            }

            UserInfo userinfo = DataManager.GetUserInfo(userId);
            if (userinfo != null)
            {
                RequestPicture(owner, userId, userinfo.PictureInfo);
                return;
            }

            lock (_dicReqUserDetailInfo)
            {
                if (_dicReqUserDetailInfo.ContainsKey(userId))
                {
                    _dicReqUserDetailInfo[userId].Add(owner);
                }
                else
                {
                    _dicReqUserDetailInfo.Add(userId, new List<ISupportPicture>());
                    _dicReqUserDetailInfo[userId].Add(owner);
                }
                LogUtil.DLog.INFO("[PictureManager.RequestPicture] No UserInfo! Request User Detailinfo. Id:{0}", userId);
                // This is sent on every call, even when owners are already queued. The first reply
                // takes the whole owner list, and later replies only log a warning.
                Command.GetUserDetailInfo(owner, userId, userType, UserDetailInfoReqCompleted);
            }
        }
        [Obsolete]
        private static void RequestPicture(ISupportPicture owner, UserInfo info)
        {
        }

        /// <summary>
        /// PictureInfo로 부터 사용자 사진 정보를 가져옴
        /// UserDetailInfo 요청 부분에서 사진정보가 포함되어 있음
        /// </summary>
        /// <param name="owner">이미지를 설정할 컨트롤 인스턴스</param>
        /// <param name="userId">이미지를 요청할 사용자 ID</param>
        /// <param name="picInfo">사진정보</param>
        public static void RequestPicture(ISupportPicture owner, string userId, UserPictureInfo picInfo)
        {
            // Missing picture info, an empty name or a zero size means the default picture is
            // used, with no download.
            if (picInfo == null || string.IsNullOrEmpty(picInfo.FileName) || picInfo.Size <= 0)
            {
                SetPictureToOwner(owner, userId, PicturePath + Localizer.GetString("Sid.DefaultPictureName"));
                LogUtil.DLog.INFO("[PictureManager.RequestPicture] User PictureInfo Is Empty! UserId:{0}  Pic:{1}", userId, picInfo);
                return;
            }
            
            string picFullName = picInfo.UCPictureName;

            if (!IsInPictureFolder(picFullName))
            {
                SetPictureToOwner(owner, userId, PicturePath + Localizer.GetString("Sid.DefaultPictureName"));
                LogUtil.DLog.WARN("[PictureManager.RequestPicture] Invalid Picture Name! UserId:{0}  Pic:{1}", userId, picInfo);
                return;
            }

            string picSaveFile = PicturePath + picFullName;

            FileInfo info = new FileInfo(picSaveFile);
            // Downloaded files get the header prepended, so a complete cached copy is exactly Size
            // plus the header length. Any other length is downloaded again.
            if (info.Exists && info.Length > 0 && info.Length == picInfo.Size + DorverixHeader.Length)
            {
                SetPictureToOwner(owner, userId, picSaveFile);
                LogUtil.DLog.DEBUG("[PictureManager.RequestPictureFromPictureInfo] User Picture Find! Owner:{0} UserId:{1} Pic:{2}", owner, userId, picInfo);
                return;
            }

            lock (_dicReqPicureDownload)
            {
                // Only one download runs per user. Later owners wait on the same result.
                if (_dicReqPicureDownload.ContainsKey(userId))
                {
                    _dicReqPicureDownload[userId].Add(owner);
                    LogUtil.DLog.INFO("[PictureManager.RequestPictureFromPictureInfo] Already Picture Download Requested! Owner:{0}  UserId:{1}, Pic:{2}", owner, userId, picInfo);
                }
                else
                {
                    // Cutting UpdateDate's length plus one character from the name leaves a tail.
                    // Every file ending in that tail is deleted before the download, so older
                    // copies of this picture do not pile up. For example, an 8-character
                    // UpdateDate cuts the first 9 characters.
                    int n = string.IsNullOrEmpty(picInfo.UpdateDate) ? 0 : picInfo.UpdateDate.Length + 1;
                    string filter = string.Format("*{0}", picFullName.Substring(n));
                    DirectoryInfo di = new DirectoryInfo(PicturePath);
                    if (di.Exists)
                    {
                        FileInfo[] files = di.GetFiles(filter);
                        foreach (var fileinfo in files)
                        {
                            try
                            {
                                fileinfo.Delete();
                            }
                            catch (Exception ex)
                            {
                                LogUtil.WARN("[PictureManager.RequestPicture] Old File Delete Fail! PicInfo:{0} DelFile:{1} Ex:{2}",
                                    picInfo, fileinfo.Name, ex);
                            }
                        }
                    }

                    FileDestType destType = FileDestType.UserPicture;
                    FileDestInfo destInfo = new FileDestInfo(destType);
                    DownloadFileInfo info2 = new DownloadFileInfo(destType);
                    info2.UserId = userId;
                    info2.FileName = picInfo.FileName;
                    info2.LocalPath = PicturePath;
                    info2.LocalFileName = picInfo.UCPictureName;
                    info2.LocalPath = PicturePath;
                    info2.TransType = FileTransType.Normal;
                    info2.Length = picInfo.Size;
                    info2.Index = 0;
                    info2.ExpectedLength = info2.Length;

                    _dicReqPicureDownload.Add(userId, new List<ISupportPicture>());
                    _dicReqPicureDownload[userId].Add(owner);

                    FileManager.DownloadPicture(destInfo, info2);
                    LogUtil.DLog.INFO("[PictureManager.RequestPictureFromPictureInfo] Picture Download Requested! DnKey:{0} Owner:{1}  UserId:{2}  Pic:{3}",
                        info2.UniqueId, owner, userId, picInfo);
                }
            }
        }

        private static void FileDownloadCompleted(object sender, FileEventArgs e)
        {
            DownloadFileInfo info = e.Tag as DownloadFileInfo;
            if (info == null)
            {
                LogUtil.DLog.ERROR("[Picturemanager.FileDownloadCompleted] DownloadFileInfo Is Null!  Download Key:{0}", e.UniqueID);
                return;
            }

            if (info.DestType != FileDestType.UserPicture)
            {
                return;
            }

            // The header is prepended before owners get the path, which also matches the length
            // check in RequestPicture.
            WriteDorverixImage(info.LocalFileName);

            List<ISupportPicture> owners = null;
            lock (_dicReqPicureDownload)
            {
                // The owner list is taken out under the lock, so each owner of this download is
                // served once here.
                if (!string.IsNullOrEmpty(info.UserId) && _dicReqPicureDownload.ContainsKey(info.UserId))
                {
                    owners = _dicReqPicureDownload[info.UserId];
                    _dicReqPicureDownload.Remove(info.UserId);
                }
            }

            if (owners == null)
            {
                LogUtil.DLog.WARN("[PictureManager.FileDownloadCompleted] Requested Owner List Is Null! Download Key:{0} UserId:{1}", e.UniqueID, info.UserId);
                return;
            }

            foreach (var owner in owners)
            {
                SetPictureToOwner(owner, info.UserId, info.LocalPath + info.LocalFileName);
            }

            LogUtil.DLog.INFO("[Picturemanager.FileDownloadCompleted] User Picture Download Completed!  UserId:{0} File:{1}", info.UserId, info.LocalFileName);
        }

        private static void SetPictureToOwner(ISupportPicture owner, string userId, string picFile)
        {
            FileInfo picInfo = new FileInfo(picFile);
            if (owner == null || string.IsNullOrEmpty(picFile) || !picInfo.Exists || picInfo.Length <= 0)
            {
                LogUtil.DLog.WARN("[PictureManager.SetPictureToOwner] Set Picture Fail! Owner:{0}  UserId:{1}  PictureFile:{2}", owner, userId, picFile);
                return;
            }
            // A control owner gets its picture on its own UI thread through BeginInvoke, without
            // blocking the calling thread.
            if (owner is Control && (owner as Control).InvokeRequired)
            {
                (owner as Control).BeginInvoke(new SetPictureHandler(owner.SetPicture), new object[] { userId, picFile });
                return;
            }
            owner.SetPicture(userId, picFile);
        }
        #endregion

        #region Upload

        /// <summary>
        /// Runs only for an existing file. The owner is recorded so FileUploadCompleted can react
        /// to it.
        /// </summary>
        public static void UploadUserPicture(object owner, string userID, FileDestType fileDestType, string picFullPath)
        {
            if (File.Exists(picFullPath))
            {
                FileDestInfo destInfo = new FileDestInfo(fileDestType);
                destInfo.UserId = userID;

                UploadFileInfo fileInfo = new UploadFileInfo(fileDestType);
                FileInfo fi = new FileInfo(picFullPath);
                if (!fi.Exists) return;

                fileInfo.FileName = fi.Name;
                fileInfo.LocalPath = fi.DirectoryName;
                fileInfo.TransType = FileTransType.Normal;
                fileInfo.Length = fi.Length;
                fileInfo.Index = 0;
                fileInfo.ExpectedLength = fi.Length;

                // Dictionary.Add throws if the same UniqueId is already pending.
                _dicReqPicureUpload.Add(fileInfo.UniqueId, owner);
                FileManager.UploadPicture(destInfo, fileInfo);
            }
        }

        private static void FileUploadCompleted(object sender, FileEventArgs e)
        {
            if (_dicReqPicureUpload.ContainsKey(e.UniqueID))
            {
                if (_dicReqPicureUpload[e.UniqueID] == null) return;
                // Only an owner whose exact type is UserInfo triggers a refresh of that user's
                // detail info. Any other owner is just dropped.
                if (_dicReqPicureUpload[e.UniqueID].GetType() == typeof(UserInfo))
                {
                    UserInfo owner = (UserInfo)_dicReqPicureUpload[e.UniqueID];
                    Command.GetUserDetailInfo(sender,
                        owner.OriginUserId, owner.OriginUserType,
                        (Action<UserInfo>)null);
                }
                _dicReqPicureUpload.Remove(e.UniqueID);
            }
        }

        #endregion
    }
}
